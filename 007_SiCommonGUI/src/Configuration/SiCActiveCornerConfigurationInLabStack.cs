/*
 * Supplies the inLabStack product menu for the active corner: every read of ProductMenuCommands
 * returns a new list of seven entries, each a workflow command with two resource key strings,
 * built around jobs and stacks instead of single cases.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SiCommonGUI.Commands;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// inLabStack specific implementation for the configuration interface for the ActiveCorner
    /// </summary>
    internal class SiCActiveCornerConfigurationInLabStack : SiCActiveCornerConfigurationDefault
    {
        /// <inheritdoc/>
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                var tmp = new List<Tuple<ICommand, string, string>>();

                // The same close-case command the other products use is paired here with
                // close-all-jobs text, while the next entry uses a separate command that closes
                // only the active job.
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseAllJobs", "IDI_ActiveCorner_CloseCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.CloseActiveJobActivate, "IDS_ActiveCorner_CloseActiveJob", "IDI_ActiveCorner_CloseJob"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.SaveActive, "IDS_ActiveCorner_SaveActiveCase", "IDI_ActiveCorner_SaveActiveCase"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.AddJobActivate, "IDS_ActiveCorner_AddJob", "IDI_ActiveCorner_AddJob"));
                // Stack import and export take the place of the case import and export, save-as
                // and plugins entries found in the Connect and inLab lists.
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.StackImport, "IDS_ActiveCorner_ImportStack", "IDI_ActiveCorner_ImportStack"));
                tmp.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.StackExport, "IDS_ActiveCorner_ExportStack", "IDI_ActiveCorner_ExportStack"));

                return tmp;
            }
        }
    }
}
