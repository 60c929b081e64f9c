/*
 * Supplies the Connect product menu for the active corner: each read of ProductMenuCommands builds
 * a fresh list of seven entries, each pairing a workflow command with two resource key strings,
 * and every other setting comes from the default base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SiCommonGUI.Commands;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Connect specific implementation for the configuration interface for the ActiveCorner
    /// </summary>
    internal class SiCActiveCornerConfigurationConnect : SiCActiveCornerConfigurationDefault
    {
        /// <inheritdoc/>
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                // A new list is made on every read, so a caller that adds or removes entries
                // changes only its own copy.
                var tmp = new List<Tuple<ICommand, string, string>>();

                // List order follows the Add order below; here the close-case command is paired
                // with the start-screen keys rather than the close-case keys the inLab variant
                // uses.
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_StartScreen", "IDI_ActiveCorner_StartScreen"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.StartApplication, "IDS_ActiveCorner_StartCerec", "IDI_ActiveCorner_StartCerec"));

                return tmp;
            }
        }
    }
}
