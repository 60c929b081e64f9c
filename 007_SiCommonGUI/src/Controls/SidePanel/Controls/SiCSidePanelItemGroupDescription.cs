/*
 * Grouping rule for side panel item lists: tool-aid and tool-aid admin item models are grouped by
 * the GroupID of their user control. Items of other types, or whose GroupID is empty or an ignore
 * marker, get a fresh GUID string, so each one lands in a group of its own.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    /// <summary>
    /// This class is used in SidePanelRoom`s ItemControl groupDescription
    /// element to group items for better presentation.
    /// </summary>
    public class SiCSidePanelItemGroupDescription : GroupDescription
    {
        /// <summary>
        /// One shared instance, exposed through Default, for wherever this grouping is declared.
        /// </summary>
        private static readonly SiCSidePanelItemGroupDescription _default = new SiCSidePanelItemGroupDescription();

        public static SiCSidePanelItemGroupDescription Default
        {
            get {
                return _default;
           }
        }

        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            var groupIdString = string.Empty;

            if (item is SiCSelectionListItemCtrlModel<SiSToolAidItemInfo, SiCSidePanelToolAidButton>)
            {
                var toolAid = (SiCSelectionListItemCtrlModel<SiSToolAidItemInfo, SiCSidePanelToolAidButton>)item;
                // An ignore marker in GroupID leaves the name empty, so the item is not grouped.
                if (!SiSStringTemplates.IsIgnore(toolAid.ItemControl.UserControl.GroupID))
                {
                    groupIdString = toolAid.ItemControl.UserControl.GroupID;
                }
            }
            else if (item is SiCSelectionListItemCtrlModel<SiSToolAidAdminItemInfo, SiCSidePanelToolAidAdminButton>)
            {
                var toolAid = (SiCSelectionListItemCtrlModel<SiSToolAidAdminItemInfo, SiCSidePanelToolAidAdminButton>)item;
                if (!SiSStringTemplates.IsIgnore(toolAid.ItemControl.UserControl.GroupID))
                {
                    groupIdString = toolAid.ItemControl.UserControl.GroupID;
                }
            }

            // Because a new GUID is made on every call, an ungrouped item gets a different group
            // name each time grouping runs.
            if (!string.IsNullOrEmpty(groupIdString))
            {
                return groupIdString;
            }

            // When item has not valid group id, then use random guid to exclude it from any group
            return Guid.NewGuid().ToString();
        }
    }
}
