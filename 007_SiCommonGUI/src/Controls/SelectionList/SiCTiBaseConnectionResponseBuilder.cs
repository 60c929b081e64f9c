/*
 * Copies the chosen item's TiBaseConnectionID straight into the response's m_uiTiBaseConnectionID,
 * with no wrapping info object, and returns true. Null arguments or a missing ID return false and
 * leave the response unchanged.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCTiBaseConnectionResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemId = item.GetProperty("TiBaseConnectionID");

            if (itemId != null)
            {
                // The unboxing cast requires a uint; any other boxed type throws
                // InvalidCastException.
                response.m_uiTiBaseConnectionID = (uint) itemId;
                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
