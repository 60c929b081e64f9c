/*
 * Turns the item's ItemFunction property into the orthodontic-export part of a selection-list
 * response, and returns false when the item, the response or that property is null.
 */
using System;
using System.Windows;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    class SiCOrthoExportResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (null != item && null != response)
            {
                object functionProperty = item.GetProperty("ItemFunction");
                if (null != functionProperty)
                {
                    response.m_OrthoExportInfo = new SiSOrthoExportInfo();
                    // Enum.Parse reads the property's ToString text as a name or a number and is
                    // case-sensitive, so text matching no member throws rather than returning
                    // false.
                    response.m_OrthoExportInfo.m_eItemFunction = (SiEOrthoExportItemFunction)Enum.Parse(typeof (SiEOrthoExportItemFunction), functionProperty.ToString());
                    return true;
                }
            }
            return false;
        }
    }
}
