/*
 * Shows one mill stack export choice as a selectable icon; the icon name and text resource are
 * taken from the export enum's name. The last matching info is kept in m_info. A click sends a
 * response holding a new info with only the export enum set, plus the toggled selection state.
 * Matching and automation use the same enum.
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
    internal class SiCIconPresenterButtonStackExport : SiCIconPresenterButton
    {
        /// <summary>
        /// Last SiSMillStackExportInfo received; null until the first one arrives.
        /// </summary>
        private SiSMillStackExportInfo m_info = null;

        public SiSMillStackExportInfo MillStackExportInfo
        {
            get { return m_info; }
        }

        /// <summary>
        /// SortItemInfo has been changed
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSMillStackExportInfo info = newItemInfo as SiSMillStackExportInfo;

            if (info != null)
            {
                m_info = info;
                string strStackExport = info.m_eStackExport.ToString();
                SetIconName(strStackExport, ""); 
                SetTextByResource(strStackExport);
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
            // A new info is sent with only m_eStackExport copied, so other fields of the stored
            // info are not passed on.
            data.m_MillStackExportInfo = new SiSMillStackExportInfo();
            data.m_MillStackExportInfo.m_eStackExport = m_info.m_eStackExport;
            // Asks for the opposite of the current selection, so each click toggles it.
            data.isSelected = !Selected;
            SendResponse(data);
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSMillStackExportInfo exportInfo = info as SiSMillStackExportInfo;
            if (exportInfo != null)
            {
                // Matches by export enum only.
                return m_info.m_eStackExport == exportInfo.m_eStackExport;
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
                return m_info.m_eStackExport;
            }

            return null;
        }
    }
}
