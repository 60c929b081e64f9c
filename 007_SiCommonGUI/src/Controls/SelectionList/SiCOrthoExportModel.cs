/*
 * Selection-list model for ortho-export entries: it creates a view model for each export info and
 * looks up existing view models among its items.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using System.Linq;
    using FenraNo.SelectionList;

    internal class SiCOrthoExportModel : SiCSelectionListModel<VelleVan.Consts.SiSOrthoExportInfo>
    {
        /// <summary>
        /// CreateItemModel
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        protected override SiISelectionListItem CreateItemModel(VelleVan.Consts.SiSOrthoExportInfo info)
        {
            var itemModel = new ViewModel.Data.SiCOrthoExportInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// GetItemModel
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        protected override SiISelectionListItem GetItemModel(VelleVan.Consts.SiSOrthoExportInfo info)
        {
            // Linear search over the items that are ortho-export view models. The first one whose
            // item function equals the info's is returned, and null means there was no match, for
            // example when the list is empty.
            foreach(var item in Items.OfType<ViewModel.Data.SiCOrthoExportInfoViewModel>())
            {
                if(info.m_eItemFunction == item.ItemFunction)
                    return item;
            }
            return null;
        }
    }
}
