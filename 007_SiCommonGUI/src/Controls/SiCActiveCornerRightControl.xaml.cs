/*
 * Builds the right-hand active corner as an items control of dock icons, one icon for each command
 * key in a static command-to-brush table. The constructor first lets AddProductMenuCommands add
 * the help and quit commands to the static tables. It then walks the brush table's keys and
 * creates an icon whose label key, brush and command come from the two tables. Both tables are
 * static, so every instance shares them, and entries added by one constructor are present for all
 * later instances.
 */
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Managers;
using FenraNo.CustomControls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SiCommonGUI.Controls
{
    public partial class SiCActiveCornerRightControl : ItemsControl
    {
        public SiCActiveCornerRightControl()
        {
            InitializeComponent();

            #region add commands from CommonPlatform configuration

            // Must run before the loop so that the help and quit entries are among the keys that
            // get icons.
            AddProductMenuCommands();

            //iterate over list of icon configuration items (command, icon and text)
            //dynamically add new icons to corners
            foreach (var cmd in dictActiveCornerRightToIconBrush.Keys)
            {
                SiCDockIconPresenterControlActiveCorner icon = new SiCDockIconPresenterControlActiveCorner();
                // A command missing from the text table gets an empty label key instead of raising
                // an exception.
                icon.BindIconLabelFrontTextProperty(TranslateAreaTypeToIconTextKey(cmd));
                icon.SetDockItemBrush(TranslateAreaTypeToIconBrush(cmd));
                icon.DockIcon.Command = cmd;
                Items.Add(icon);
                // For a RoutedUICommand the ID suffix is its Text; for other commands it is
                // ToString(). Each ID is then the element's type name followed by that suffix.
                string cmdString = cmd.ToString();
                if (cmd is RoutedUICommand)
                {
                    cmdString = (cmd as RoutedUICommand).Text;
                }
                AutomationProperties.SetAutomationId(icon, icon.GetType().Name + cmdString);
                AutomationProperties.SetAutomationId(icon.DockIcon, icon.DockIcon.GetType().Name + cmdString);
            }
            #endregion
        }

        private void AddProductMenuCommands()
        {
            // Help is added only when the header bar configuration reports it available; quit is
            // always added.
            if (SiCConfigurationManager.Instance.Configuration.HeaderBarConfiguration.IsHelpAvailable)
            {
                AddMenuCommand(SiCWFM1.HelpActivate, "IDS_ActiveCorner_Help", "IDI_ActiveCorner_HelpManual");
            }
            AddMenuCommand(SiCWFM1.QuitRequest, "IDS_ActiveCorner_CloseApplication", "IDI_ActiveCorner_CloseApplication");
        }

        private static void AddMenuCommand(ICommand cmd, string textResKey, string brushResKey)
        {
            var brush = Application.Current.TryFindResource(brushResKey) as Brush;
            // An entry is registered only if the text key is non-null and the brush resource
            // resolves to a Brush; otherwise the command gets no new icon entry.
            if (textResKey == null || brush == null)
            {
                return;
            }
            // Updating an existing key instead of calling Add keeps a second constructor run from
            // throwing on a duplicate key.
            if (dictActiveCornerRightToIconBrush.ContainsKey(cmd))
            {
                dictActiveCornerRightToIconBrush[cmd] = brush;
            }
            else
            {
                dictActiveCornerRightToIconBrush.Add(cmd, brush);
            }
            if (dictActiveCornerRightToIconTextKey.ContainsKey(cmd))
            {
                dictActiveCornerRightToIconTextKey[cmd] = textResKey;
            }
            else
            {
                dictActiveCornerRightToIconTextKey.Add(cmd, textResKey);
            }
        }

        #region helpers

        /// <summary>
        /// Looks up the icon brush registered for a command
        /// </summary>
        private static Brush TranslateAreaTypeToIconBrush(ICommand itemType)
        {
            if (!dictActiveCornerRightToIconBrush.ContainsKey(itemType))
            {
                return null;
            }
            return dictActiveCornerRightToIconBrush[itemType];
        }

        private static string TranslateAreaTypeToIconTextKey(ICommand itemType)
        {
            if (!dictActiveCornerRightToIconTextKey.ContainsKey(itemType))
            {
                return "";
            }
            return dictActiveCornerRightToIconTextKey[itemType];
        }

        #endregion

        /// <summary>
        /// Seeded with three commands at type initialization. A brush lookup that fails at that
        /// moment stores null, because these entries do not pass through the check in
        /// AddMenuCommand.
        /// </summary>
        private static Dictionary<ICommand, Brush> dictActiveCornerRightToIconBrush = new Dictionary<ICommand, Brush>
        {
            {SiCWFM1.LicensemanagmentActivate, Application.Current.TryFindResource("IDI_ActiveCorner_Licensemanagment") as Brush},
            {SiCWFM1.TabConfigurationActivate, Application.Current.TryFindResource("IDI_ActiveCorner_Configuration") as Brush},
            {SiCommonGUI.Commands.UI.SiCNavigation.ToggleFullscreen, Application.Current.TryFindResource("IDI_ActiveCorner_ToggleWindow") as Brush}
        };

        /// <summary>
        /// Holds label resource keys for the same three commands as the brush table. Only commands
        /// that are keys in the brush table get icons, and they look up their labels here.
        /// </summary>
        private static Dictionary<ICommand, string> dictActiveCornerRightToIconTextKey = new Dictionary<ICommand, string>
        {
            {SiCWFM1.LicensemanagmentActivate, "IDS_ActiveCorner_Licensemanagment"},
            {SiCWFM1.TabConfigurationActivate, "IDS_ActiveCorner_Configuration"},
            {SiCommonGUI.Commands.UI.SiCNavigation.ToggleFullscreen, "IDS_ActiveCorner_ToggleWindow"}
        };
    }
}
