namespace FenraNo.Base
{
    /// <summary>
    /// Selectable item with child items that is addressed by a key of the GUI.
    /// </summary>
    public class SiCSelectableItemsNotifyObject<TKey, TItem> : SiCSelectableItemsNotifyObject<TItem>
    {
        private TKey _guiElementKey;

        public TKey GuiElementKey
        {
            get { return _guiElementKey; }
            set
            {
                _guiElementKey = value;
                OnPropertyChanged(nameof(GuiElementKey));
            }
        }
    }
}
