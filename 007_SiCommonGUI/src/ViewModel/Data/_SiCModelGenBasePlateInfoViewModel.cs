/*
 * Wraps a base plate type taken from SiSModelGenBasePlateInfo. OnUpdate copies it on every update,
 * and the setter raises PlateType only on an actual change, before the base list class receives
 * the update.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCModelGenBasePlateInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSModelGenBasePlateInfo>
	{
		#region Variable Declarations

		private SiEInterfaceModelGenBaseplate _plateType;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEInterfaceModelGenBaseplate PlateType
		{
			get
			{
				return _plateType;
			}
			set
			{
				if (_plateType != value)
				{
					
					_plateType = value;
					OnPropertyChanged("PlateType");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSModelGenBasePlateInfo updateInfo)
		{
			
			// The plate type is copied without any skip check; repeating the same value raises
			// nothing.
			PlateType = updateInfo.m_ePlateType;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCModelGenBasePlateInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
