/*
 * Fills the pick point part of a selection list response from the chosen item's UiID, Name,
 * PositionX, PositionY, ColorType and QualityColor properties. A new SiSPickPointInfo is created
 * only when UiID is present, and the method then returns true. Null arguments or a missing UiID
 * return false without touching the response. The optional text fields are copied only when
 * present, so absent ones keep the new info's defaults.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCPickPointResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemId = item.GetProperty("UiID");
            object itemName = item.GetProperty("Name");
            object itemPosX = item.GetProperty("PositionX");
            object itemPosY = item.GetProperty("PositionY");
            object itemColorType = item.GetProperty("ColorType");
            object itemQualityColor = item.GetProperty("QualityColor");

            if (itemId != null)
            {
                response.m_PickPointInfo = new SiSPickPointInfo();
                // The ID and both positions are unboxing casts. When UiID exists, the item must
                // also hold PositionX and PositionY as doubles, or the cast throws.
                response.m_PickPointInfo.m_uiID = (uint)itemId;
                response.m_PickPointInfo.m_dPositionX = (double) itemPosX;
                response.m_PickPointInfo.m_dPositionY = (double) itemPosY;
                
                if (itemQualityColor != null)
                {
                    // QualityColor and ColorType are cast, so they must be strings, while Name is
                    // converted with ToString and accepts any type.
                    response.m_PickPointInfo.m_sQualityColor = (string)itemQualityColor; 
                }
                if (itemColorType != null)
                {
                    response.m_PickPointInfo.m_sColorType = (string) itemColorType;
                }
                if (itemName != null)
                {
                    response.m_PickPointInfo.m_sName = itemName.ToString();
                }

                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
