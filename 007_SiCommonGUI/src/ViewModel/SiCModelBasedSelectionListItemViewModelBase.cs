/*
 * Lets a model-based view model serve as a selection-list item by casting incoming data to its
 * model type.
 */
using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.ViewModel
{
    public class SiCModelBasedSelectionListItemViewModelBase<T> : SiCModelBasedViewModel<T>, SiISelectionListItem where T : SiSItemInfoBase
    {
        void SiISelectionListItem.Update(object data)
        {
            this.Update((T) data, false);
        }
    }
}
