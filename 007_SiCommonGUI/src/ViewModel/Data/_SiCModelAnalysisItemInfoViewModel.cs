/*
 * Holds one model analysis item for binding: its type, title and help text. Each setter raises its
 * notification only when the stored value differs. OnUpdate writes the type unconditionally and
 * merges the two texts. It then forwards the update to the base list class.
 */
#pragma warning disable 1591

namespace SiCommonGUI.ViewModel.Data
{
	using VelleVan.BaseObjects;
	using VelleVan.Consts;
	using SiCommonGUI.ViewModel.Commands;
	using SiCommonGUI.ViewModel.Constants;
	using Point = System.Windows.Point;
	
	public abstract class _SiCModelAnalysisItemInfoViewModel: SiCGeneratedDataViewModelsListBase<SiSModelAnalysisItemInfo>
	{
		#region Variable Declarations

		private SiEModelAnalysisItemType _itemType;
		private string _title;
		private string _helpText;
		#endregion Variable Declarations
		
		#region public Fields

		public virtual SiEModelAnalysisItemType ItemType
		{
			get
			{
				return _itemType;
			}
			set
			{
				if (_itemType != value)
				{
					
					_itemType = value;
					OnPropertyChanged("ItemType");
				}
			}
		}
		public virtual string Title
		{
			get
			{
				return _title;
			}
			set
			{
				if (_title != value)
				{
					
					_title = value;
					OnPropertyChanged("Title");
				}
			}
		}
		public virtual string HelpText
		{
			get
			{
				return _helpText;
			}
			set
			{
				if (_helpText != value)
				{
					
					_helpText = value;
					OnPropertyChanged("HelpText");
				}
			}
		}

		#endregion public Fields

		protected virtual void Initialize()
		{
		}

		protected override void OnUpdate(SiSModelAnalysisItemInfo updateInfo)
		{
			
			// The item type is overwritten on every update, including with a default enum value.
			ItemType = updateInfo.m_eItemType;
			// Title and help text are kept when the incoming string is null or accepted by
			// IsIgnore. Example: with HelpText "X", an update holding only a new title leaves "X"
			// in place and raises only Title.
			if (updateInfo.m_sTitle != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTitle))
			{
				Title = updateInfo.m_sTitle;
			}
			if (updateInfo.m_sHelpText != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sHelpText))
			{
				HelpText = updateInfo.m_sHelpText;
			}
			
			base.OnUpdate(updateInfo);
		}
		#region Constructor
		
		protected _SiCModelAnalysisItemInfoViewModel()
		{
		}
		
		#endregion Constructor
	}
}
