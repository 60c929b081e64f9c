/*
 * Fills the adhesive-cap part of a selection list response. When the chosen item carries an
 * AdhesiveCapID, that value goes into a new SiSAdhesiveCapInfo on the response and the method
 * returns true. Null arguments or a missing ID return false and leave the response untouched.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCAdhesiveCapResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemId = item.GetProperty("AdhesiveCapID");

            if (itemId != null)
            {
                SiSAdhesiveCapInfo adhesiveCapInfo = new SiSAdhesiveCapInfo();
                // This is an unboxing cast, so the property must hold a uint; an int or string ID
                // throws InvalidCastException.
                adhesiveCapInfo.m_uiAdhesiveCapID = (uint) itemId;
                response.m_AdhesiveCapInfo = adhesiveCapInfo;

                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
