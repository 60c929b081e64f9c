/*
 * Wraps a parameter group type from SiSParameterGroupItemInfo. OnUpdate copies it on every update,
 * and the setter raises ParameterGroupType only when the value actually changes, before the base
 * list class handles the update.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCParameterGroupItemInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSParameterGroupItemInfo>
	{
		#region Variable Declarations

		private SiEParameterGroup _parameterGroupType;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEParameterGroup ParameterGroupType
		{
			get
			{
				return _parameterGroupType;
			}
			set
			{
				if (_parameterGroupType != value)
				{
					
					_parameterGroupType = value;
					OnPropertyChanged("ParameterGroupType");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSParameterGroupItemInfo updateInfo)
		{
			
			// There is no skip rule, so every update replaces the group type, even when it carries
			// the enum's default.
			ParameterGroupType = updateInfo.m_eParameterGroupType;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCParameterGroupItemInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
