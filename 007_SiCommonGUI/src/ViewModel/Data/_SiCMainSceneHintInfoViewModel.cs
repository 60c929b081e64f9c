/*
 * Binds a hint id and hint type taken from SiSMainSceneHintInfo. Both setters notify only on a
 * real value change. OnUpdate copies both fields and then hands the update to the base list class.
 * Initialize is an empty hook that SiCMainSceneHintInfoViewModel calls from its constructor.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCMainSceneHintInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSMainSceneHintInfo>
	{
		#region Variable Declarations

		private SiEHintId _hintId;
		private SiEHintType _hintType;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEHintId HintId
		{
			get
			{
				return _hintId;
			}
			set
			{
				if (_hintId != value)
				{
					
					_hintId = value;
					OnPropertyChanged("HintId");
				}
			}
		}
		public virtual SiEHintType HintType
		{
			get
			{
				return _hintType;
			}
			set
			{
				if (_hintType != value)
				{
					
					_hintType = value;
					OnPropertyChanged("HintType");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSMainSceneHintInfo updateInfo)
		{
			
			// Both enums are copied on every update with no skip test, so a default value in the
			// incoming info overwrites the current one.
			HintId = updateInfo.m_eHintId;
			HintType = updateInfo.m_eHintType;
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCMainSceneHintInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
