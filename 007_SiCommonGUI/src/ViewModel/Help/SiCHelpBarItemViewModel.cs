/*
 * Bindable model for one help-bar entry with an ID, caption, text and selection state. Unlike the
 * generated data view models, each setter raises PropertyChanged on every assignment, even when
 * the value is unchanged. The constructor and Update both assign through the properties, so each
 * call notifies for all four properties.
 */
namespace SiCommonGUI.ViewModel.Help
{
    public class SiCHelpBarItemViewModel : SiCViewModelBase
    {
        private string _itemCaption;
        private string _itemText;
        private string _itemID;
        private bool _isSelected;

        public string ItemID
        {
            get
            {
                return _itemID;
            }
            set
            {
                // No equality check: setting the same ID twice raises two notifications.
                _itemID = value;
                OnPropertyChanged("ItemID");
            }
        }

        public string ItemText
        {
            get
            {
                return _itemText;
            }
            set
            {
                _itemText = value;
                OnPropertyChanged("ItemText");
            }
        }

        public string ItemCaption
        {
            get
            {
                return _itemCaption;
            }
            set
            {
                _itemCaption = value;
                OnPropertyChanged("ItemCaption");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// isSelected defaults to false when omitted.
        /// </summary>
        public SiCHelpBarItemViewModel(string itemID, string itemCaption, string itemText, bool isSelected = false)
        {
            ItemID = itemID;
            ItemCaption = itemCaption;
            ItemText = itemText;
            IsSelected = isSelected;
        }

        /// <summary>
        /// Copies all four values from another item; updateItem must not be null, or reading its
        /// properties throws NullReferenceException.
        /// </summary>
        public void Update(SiCHelpBarItemViewModel updateItem)
        {
            ItemID = updateItem.ItemID;
            ItemText = updateItem.ItemText;
            ItemCaption = updateItem.ItemCaption;
            IsSelected = updateItem.IsSelected;
        }
    };
}
