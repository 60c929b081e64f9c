/*
 * Wraps the stack export enum from SiSMillStackExportInfo. OnUpdate overwrites it on each update,
 * and the setter raises StackExport only when the value changes, before the base class handles the
 * update.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMillStackExportInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMillStackExportInfo>
	{
		#region Variable Declarations

		private SiEStackExport _stackExport;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEStackExport StackExport
		{
			get
			{
				return _stackExport;
			}
			set
			{
				if (_stackExport != value)
				{
					
					_stackExport = value;
					OnPropertyChanged("StackExport");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMillStackExportInfo updateInfo)
		{
			
			// There is no skip rule here, so the incoming enum always replaces the current one.
			StackExport = updateInfo.m_eStackExport;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMillStackExportInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
