using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System.Linq;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 正畸结构实体
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiCSelectionListModel{VelleVan.Consts.SiSOrthoExportInfo}" />
    class SiCOrthoExportModel : SiCSelectionListModel<SiSOrthoExportInfo>
    {
        /// <summary>
        /// Create the <see cref="ViewModel"/> for this model instance
        /// </summary>
        /// <param name="info">The information.<see cref="SiSOrthoExportInfo"/></param>
        /// <returns></returns>
        protected override SiISelectionListItem CreateItemModel(SiSOrthoExportInfo info)
        {
            // The new view model is returned without the info being copied into it; its item
            // function is left at whatever the view model sets by default.
            SiCOrthoExportInfoViewModel item = new SiCOrthoExportInfoViewModel();
            return item;
        }

        /// <summary>
        /// 查找功能相同的正畸结构项
        /// </summary>
        /// <param name="info">The information.<see cref="SiSOrthoExportInfo"/></param>
        /// <returns></returns>
        protected override SiISelectionListItem GetItemModel(SiSOrthoExportInfo info)
        {
            // Items are matched on item function alone, so when several share a function the first
            // in list order is returned.
            foreach (SiCOrthoExportInfoViewModel tiBaseInfo in Items.OfType<SiCOrthoExportInfoViewModel>())
            {
                if (info.m_eItemFunction == tiBaseInfo.ItemFunction)
                {
                    return tiBaseInfo;
                }
            }

            // A null return means no item with this function exists yet.
            return null;
        }
    }
}
