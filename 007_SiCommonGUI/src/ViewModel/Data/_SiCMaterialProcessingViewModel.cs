/*
 * Wraps a single processing mode taken from SiSMaterialProcessing. OnUpdate copies it on every
 * update, and its setter raises ProcessingMode only on an actual change before the base class
 * receives the update.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMaterialProcessingViewModel: SiCGeneratedDataViewModelsListBase<SiSMaterialProcessing>
	{
		#region Variable Declarations

		private EProcessingMode _processingMode;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual EProcessingMode ProcessingMode
		{
			get
			{
				return _processingMode;
			}
			set
			{
				if (_processingMode != value)
				{
					
					_processingMode = value;
					OnPropertyChanged("ProcessingMode");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMaterialProcessing updateInfo)
		{
			
			// The mode is copied unconditionally. Repeating the same mode raises no notification,
			// because the setter compares values first.
			ProcessingMode = updateInfo.eProcessingMode;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMaterialProcessingViewModel()
		{
		}
		
		#endregion Constructor
	}
}
