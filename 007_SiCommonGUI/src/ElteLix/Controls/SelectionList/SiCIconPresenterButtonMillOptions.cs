/*
 * Shows one mill option as a selectable icon; the option's enum name serves as both the icon name
 * and the text resource key. OnItemInfoChanged keeps the last matching info in m_info. A click
 * sends a response asking for the option's selection to be toggled, and list matching and
 * automation use the same enum.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Automation;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCIconPresenterButtonMillOptions : SiCIconPresenterButton
    {
        /// <summary>
        /// Last SiSMillOptionsInfo received; null until the first one arrives, and other info types
        /// do not clear it.
        /// </summary>
        private SiSMillOptionsInfo m_info = null;

        public SiSMillOptionsInfo MillOptionsInfo
        {
            get { return m_info; }
        }

        /// <summary>
        /// SortItemInfo has been changed
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSMillOptionsInfo info = newItemInfo as SiSMillOptionsInfo;

            if (info != null)
            {
                m_info = info;
                string strMillOptions = info.eMillOptions.ToString();
                SetIconName(strMillOptions, "");
                SetTextByResource(strMillOptions);
            }
        }

        /// <summary>
        /// If a click somwhere on the icon
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionListKey = ListKey;
            data.selectionClickType = clickType;
            data.m_eMillOptions = m_info.eMillOptions;
            // Asks for the opposite of the current selection, so each click toggles; the data goes
            // through SendResponse and is not posted as a message.
            data.isSelected = !Selected;
            SendResponse(data);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSMillOptionsInfo Info = info as SiSMillOptionsInfo;
            if (Info != null)
            {
                // Matches by option enum only; other fields are ignored.
                return m_info.eMillOptions == Info.eMillOptions;
            }
            return false;
        }

        /// <summary>
        /// Get the automation identification for automation test tools
        /// </summary>
        protected override object GetAutomationIdentification()
        {
            if (m_info != null)
            {
                return m_info.eMillOptions;
            }

            return null;
        }
    }
}
