/*
 * Carries a mill mode and its feedback value from SiSMillModeInfo for binding. Each setter
 * notifies only on change. OnUpdate writes both enums every time and then passes the update to the
 * base list class.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMillModeInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMillModeInfo>
	{
		#region Variable Declarations

		private EMillMode _millMode;
		private EMillModeFeedback _millModeFeedback;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual EMillMode MillMode
		{
			get
			{
				return _millMode;
			}
			set
			{
				if (_millMode != value)
				{
					
					_millMode = value;
					OnPropertyChanged("MillMode");
				}
			}
		}
		public virtual EMillModeFeedback MillModeFeedback
		{
			get
			{
				return _millModeFeedback;
			}
			set
			{
				if (_millModeFeedback != value)
				{
					
					_millModeFeedback = value;
					OnPropertyChanged("MillModeFeedback");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMillModeInfo updateInfo)
		{
			
			// Mode and feedback are set in this order, each raising its own notification if it
			// changed. Neither has a skip rule, so defaults in the update replace the current
			// values.
			MillMode = updateInfo.eMillMode;
			MillModeFeedback = updateInfo.eMillModeFeedback;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMillModeInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
