/*
 * Fills the multi-unit abutment part of a selection list response. When the chosen item carries a
 * MultiUnitAbutmentID, it is stored in a new SiSMultiUnitAbutmentInfo and the method returns true.
 * Null arguments or a missing ID give false.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCMultiUnitAbutementResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemId = item.GetProperty("MultiUnitAbutmentID");

            if (itemId != null)
            {
                SiSMultiUnitAbutmentInfo multiUnitAbutmentInfo = new SiSMultiUnitAbutmentInfo();
                // Unlike the matching comparer, this is a direct unboxing cast, so the property
                // must hold a uint; a string "3" or an int throws InvalidCastException.
                multiUnitAbutmentInfo.m_uiMultiUnitAbutmentID = (uint) itemId;
                response.m_MultiUnitAbutmentInfo = multiUnitAbutmentInfo;

                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
