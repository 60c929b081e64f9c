/*
 * Supplies the active corner settings for this variant. Whether the corner expands on mouse-over
 * depends on the current control style. The product menu is built as a new list of triples, each
 * holding a command and two resource key strings.
 */
namespace SiCommonGUI.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    using FenraNo;

    using Commands = SiCommonGUI.Commands.WorkflowMessage;

    internal class SiCActiveCornerConfigurationCerec : SiCActiveCornerConfigurationDefault
    {
        public override bool IsAutoExpandOnMouseOverActive
        {
            // Auto-expand is off only while the current control style is the dark style tested
            // here. The style is read on every get, so a style change takes effect at the next
            // access.
            get => SiCThemeSettings.CurrentControlStyle != EControlStyle.CerecDark;
        }

        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                // A new list is built on every get, so a caller that changes the returned list
                // does not affect later reads. The order of the Add calls is the order of the
                // seven entries in the list.
                var commands = new List<Tuple<ICommand, string, string>>();

                commands.Add(new Tuple<ICommand, string, string>(Commands.Level1.SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_StartScreen", "IDI_ActiveCorner_StartScreen"));
                commands.Add(new Tuple<ICommand, string, string>(Commands.Level1.SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
                commands.Add(new Tuple<ICommand, string, string>(Commands.Level1.SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"));
                // The import and export entries use level-two workflow commands. The other five
                // entries use level-one commands.
                commands.Add(new Tuple<ICommand, string, string>(Commands.Level2.SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"));
                commands.Add(new Tuple<ICommand, string, string>(Commands.Level2.SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"));
                commands.Add(new Tuple<ICommand, string, string>(Commands.Level1.SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins"));
                commands.Add(new Tuple<ICommand, string, string>(Commands.Level1.SiCWFM1.PortalActivate, "IDS_ActiveCorner_StartCerecConnect", "IDI_ActiveCorner_StartCerecConnect"));

                return commands;
            }
        }
    }
}
