/*
 * Supplies the inLab product menu for the active corner as a list of six command-and-resource-key
 * entries, rebuilt on every read of ProductMenuCommands; all other settings come from the default
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SiCommonGUI.Commands;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// inlab specific implementation for the configuration interface for the ActiveCorner
    /// </summary>
    internal class SiCActiveCornerConfigurationInLab : SiCActiveCornerConfigurationDefault
    {
        /// <inheritdoc/>
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                // Built fresh on each read, so edits made by one caller never reach the next read.
                var tmp = new List<Tuple<ICommand, string, string>>();

                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseCase", "IDI_ActiveCorner_CloseCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"));
                // The list ends with the plugins entry; unlike the Connect list there is no
                // start-application entry, so inLab yields six entries where Connect yields seven.
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins"));

                return tmp;
            }
        }
    }
}
