/*
 * Turns a system menu entry into a workflow command. A static table, built once, maps each
 * SiESystemMenuWorkflowMessageCommand to a text key, an icon key and an ICommand. Each instance
 * takes its entry in the constructor. TextLabel, Icon and Shortcut are read from that entry, and
 * SendResponse runs its command. Items match on the command enum alone.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel;
using FenraNo;

namespace SiCommonGUI.ViewModel.SystemMenu
{
    public class SiCSystemMenuItemWorkflowMessageViewModel : SiCSystemMenuItemViewModel
    {
        #region Properties

        /// <summary>
        /// Filled only by the static constructor, before any instance exists, and only read
        /// afterwards.
        /// </summary>
        private static Dictionary<SiESystemMenuWorkflowMessageCommand, SiCWorkflowMessageCommandInformation> _mappings;

        /// <summary>
        /// A copy of this item's table entry, taken in the constructor; because the entry type is a
        /// struct, the field holds its own values.
        /// </summary>
        private SiCWorkflowMessageCommandInformation _mapping;

        public override string TextLabel
        {
            get
            {
                var textLabelValue = string.Empty;
                // An empty or null text key gives an empty label without a resource lookup.
                if (!string.IsNullOrEmpty(_mapping.TextLabelKey))
                {
                    textLabelValue = SiCSidePanelHelper.GetApplicationStringResource(_mapping.TextLabelKey, null);
                }
                return textLabelValue;
            }
        }

        public override ImageSource Icon
        {
            get
            {
                // Unlike TextLabel, the icon key is passed on without an empty check.
                var resourceValue = SiCSidePanelHelper.GetApplicationImageResource(_mapping.IconKey, null);
                return resourceValue;
            }
        }

        public override SiCKeyGesture Shortcut
        {
            get
            {
                // The result stays null when the entry has no command; otherwise the shortcut
                // manager supplies the gesture bound to that command.
                SiCKeyGesture shortcut = null;
                if (_mapping.Command != null)
                {
                    shortcut = SiCShortcutManager.Instance.GetGestureForKey(_mapping.Command);
                }
                return shortcut;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the first instance or static member use. Because AddMapping uses
        /// Dictionary.Add, listing an enum value twice would throw ArgumentException, so each value
        /// appears at most once.
        /// </summary>
        static SiCSystemMenuItemWorkflowMessageViewModel()
        {
            _mappings = new Dictionary<SiESystemMenuWorkflowMessageCommand, SiCWorkflowMessageCommandInformation>();
            AddMapping(SiESystemMenuWorkflowMessageCommand.CloseCase, "IDS_ActiveCorner_CloseCase", "IDI_ActiveCorner_CloseCase32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.CloseCaseActivate);
            AddMapping(SiESystemMenuWorkflowMessageCommand.CloseJob, "IDS_ActiveCorner_CloseActiveJob", "IDI_ActiveCorner_CloseJob32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.CloseActiveJobActivate);
            AddMapping(SiESystemMenuWorkflowMessageCommand.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.Save);
            AddMapping(SiESystemMenuWorkflowMessageCommand.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.SaveAs);
            AddMapping(SiESystemMenuWorkflowMessageCommand.SaveActiveCase, "IDS_ActiveCorner_SaveActiveCase", "IDI_ActiveCorner_SaveActiveCase32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.SaveActive);
            AddMapping(SiESystemMenuWorkflowMessageCommand.AddRestoration, "IDS_ActiveCorner_AddJob", "IDI_ActiveCorner_AddJob32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.AddJobActivate);
            AddMapping(SiESystemMenuWorkflowMessageCommand.ImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase32", SiCommonGUI.Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationImportCase);
            AddMapping(SiESystemMenuWorkflowMessageCommand.ImportStack, "IDS_ActiveCorner_ImportStack", "IDI_ActiveCorner_ImportStack32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.StackImport);
            AddMapping(SiESystemMenuWorkflowMessageCommand.ExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase32", SiCommonGUI.Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationExportCase);
            AddMapping(SiESystemMenuWorkflowMessageCommand.ExportStack, "IDS_ActiveCorner_ExportStack", "IDI_ActiveCorner_ExportStack32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.StackExport);
            AddMapping(SiESystemMenuWorkflowMessageCommand.PluginManager, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.PluginsActivate);
            AddMapping(SiESystemMenuWorkflowMessageCommand.LicenseManager, "IDS_ActiveCorner_Licensemanagment", "IDI_ActiveCorner_Licensemanagment32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.LicensemanagmentActivate);
            AddMapping(SiESystemMenuWorkflowMessageCommand.Help, "IDS_ActiveCorner_Help", "IDI_ActiveCorner_Help32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.HelpActivate);
            AddMapping(SiESystemMenuWorkflowMessageCommand.ToggleFullscreenMode, "IDS_ActiveCorner_ToggleWindow", "IDI_ActiveCorner_ToggleWindow32", SiCommonGUI.Commands.UI.SiCNavigation.ToggleFullscreen);
            AddMapping(SiESystemMenuWorkflowMessageCommand.CloseApplication, "IDS_ActiveCorner_CloseApplication", "IDI_ActiveCorner_CloseApplication32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.QuitRequest);
            AddMapping(SiESystemMenuWorkflowMessageCommand.SendToLab, "IDS_ActiveCorner_SendToLab", "IDI_ActiveCorner_SendToLab32", SiCommonGUI.Commands.WorkflowMessage.Level1.SiCWFM1.SendToLab);
        }

        public SiCSystemMenuItemWorkflowMessageViewModel(SiSSystemMenuItemInfo itemInfo) : base(itemInfo)
        {
            // The indexer throws KeyNotFoundException for any command enum value not added in the
            // static constructor.
            _mapping = _mappings[ItemInfo.m_eSystemMenuWorkflowMessageCommand];
        }

        /// <summary>
        /// Wraps the three keys and the command into one entry and stores it under the enum value.
        /// </summary>
        private static void AddMapping(SiESystemMenuWorkflowMessageCommand commandEnum, string textLabelKey, string iconKey, ICommand command)
        {
            _mappings.Add(commandEnum, new SiCWorkflowMessageCommandInformation() { TextLabelKey = textLabelKey, IconKey = iconKey, Command = command });
        }

        #endregion

        public override void Update(SiSSystemMenuItemInfo updateInfo)
        {
            base.Update(updateInfo);
        }

        /// <summary>
        /// Runs the command with a null parameter; an entry without a command makes this a no-op.
        /// </summary>
        protected override void SendResponse()
        {
            var command = _mapping.Command;
            if (command != null)
            {
                command.Execute(null);
            }
        }

        public override bool DoesInfoMatch(SiSSystemMenuItemInfo systemMenuInfo)
        {
            // Compares only the command enum, so two infos with the same command count as the same
            // menu item.
            return systemMenuInfo.m_eSystemMenuWorkflowMessageCommand == ItemInfo.m_eSystemMenuWorkflowMessageCommand;
        }

        /// <summary>
        /// The entry kept per menu command: the string key, the icon key and the command to run.
        /// </summary>
        struct SiCWorkflowMessageCommandInformation
        {
            public string TextLabelKey { get; set; }

            public string IconKey { get; set; }

            public ICommand Command { get; set; }
        }
    }
}
