/*
 * Gives the selection list over base infos its item factory: each item is an auto model
 * initialized from the info's runtime type, not the declared base type.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using VelleVan.Consts;
    using FenraNo.SelectionList;
    using Cell.NLogExt;

    public abstract class SiCSelectionListAutoModel : SiCSelectionListModel<SiSListItemInfoBase>
    {
        // Methods

        protected override SiISelectionListItem CreateItemModel(SiSListItemInfoBase info)
        {
            SiCSelectionListItemAutoModel result = new SiCSelectionListItemAutoModel(null);
            result.Initialize(info.GetType());
            return result;
        }
    }
}
