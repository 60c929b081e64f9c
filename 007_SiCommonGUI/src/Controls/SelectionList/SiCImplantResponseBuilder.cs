/*
 * Fills the implant part of a selection list response. When the chosen item carries an ImplantID,
 * it is wrapped in a new SiSImplantInfo and the method returns true. Otherwise, or with null
 * arguments, it returns false.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCImplantResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemId = item.GetProperty("ImplantID");

            if (itemId != null)
            {
                SiSImplantInfo implantInfo = new SiSImplantInfo();
                // The unboxing cast requires the property to hold a uint; any other boxed type,
                // including int or string, throws InvalidCastException.
                implantInfo.m_uiImplantID = (uint) itemId;
                response.m_ImplantInfo = implantInfo;

                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
