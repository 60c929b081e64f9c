using FenraNo.Base;
using VelleVan.Consts;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// Item model of a selection list that takes the enabled, selected and visible flags of the
    /// info sent for it; a flag the info leaves null stays as it is.
    /// </summary>
    public class SiCSelectionListItemModel : SiCSelectableItemNotifyObject, SiISelectionListItem
    {
        void SiISelectionListItem.Update(object data)
        {
            Update(data);
        }

        protected virtual void Update(object info)
        {
            SiSItemInfoBase itemInfo = info as SiSItemInfoBase;
            if (itemInfo == null)
            {
                return;
            }
            if (itemInfo.isEnabled.HasValue)
            {
                IsEnabled = itemInfo.isEnabled.Value;
            }
            if (itemInfo.isSelected.HasValue)
            {
                IsSelected = itemInfo.isSelected.Value;
            }
            if (itemInfo.isVisible.HasValue)
            {
                IsVisible = itemInfo.isVisible.Value;
            }
        }
    }
}
