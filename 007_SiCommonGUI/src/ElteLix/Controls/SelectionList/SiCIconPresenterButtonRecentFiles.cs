/*
 * Shows a recently used file as an icon with its description. Added and updated infos set a fixed
 * recent-file icon and the description text. A click posts a SiCAPIMessageWFASelectionListLevel2
 * carrying the info and the list key, and the file's m_sIdentifikation is used for matching and
 * automation.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Automation;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonRecentFiles : SiCIconPresenterButton
    {
        protected override String TemplateName
        {
            // Uses the general icon button template instead of a dedicated one.
            get { return "IconButtonTemplate"; }
        }

        public SiSRecentFileInfo RecentFileInfo
        {
            // Current item info cast to the recent-file type; the hard cast throws for another
            // info type.
            get { return (SiSRecentFileInfo)ItemInfo; }
        }

        /// <summary>
        /// SortItemInfo has been changed
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSRecentFileInfo info = newItemInfo as SiSRecentFileInfo;

            if (info != null)
            {
                // Removed items and other actions leave icon and text unchanged.
                if ((info.eMsgAction == SiEMessageAction.eAdded) ||
                    (info.eMsgAction == SiEMessageAction.eUpdated))
                {
                    // Every recent file gets the same icon resource; only the text differs.
                    String strDeviceID = "IDI_RecentFileIcon";
                    SetIconName(strDeviceID, ""); 
                    
                    // is text not ignored
                    if (info.m_sDescription.IsIgnore() == false)
                    {
                        // A description for which IsIgnore is true leaves the previous text in
                        // place.
                        SetText(info.m_sDescription);
                    }
                }
            }
        }

        /// <summary>
        /// If a click somwhere on the icon
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            // Posts the message directly and leaves the click type unset, so every kind of click
            // produces the same message.
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.m_RecentFileInfo = RecentFileInfo;
            data.selectionListKey = ListKey;

            SiCAPIMessageWFASelectionListLevel2 message =
                new SiCAPIMessageWFASelectionListLevel2(data);
            message.Post();
        }


        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSRecentFileInfo fileInfo = info as SiSRecentFileInfo;
            if (fileInfo != null)
            {
                // Two infos match when their m_sIdentifikation values are equal.
                return fileInfo.m_sIdentifikation == this.RecentFileInfo.m_sIdentifikation;
            }
            return false;
        }

        /// <summary>
        /// Get the automation identification for automation test tools
        /// </summary>
        protected override object GetAutomationIdentification()
        {
            if (RecentFileInfo != null)
            {
                return RecentFileInfo.m_sIdentifikation;
            }

            return null;
        }
    }
}
