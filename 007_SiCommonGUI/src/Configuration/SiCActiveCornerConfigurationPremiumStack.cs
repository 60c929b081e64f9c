/*
 * Configures the active corner for the premium stack variant. Only the product menu is replaced,
 * with seven workflow commands for closing, saving, adding jobs and importing or exporting a
 * stack.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;

namespace SiCommonGUI.Configuration
{
    internal class SiCActiveCornerConfigurationPremiumStack : SiCActiveCornerConfigurationDefault
    {
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                // The list is built fresh on each get and keeps insertion order. The entries
                // therefore stay in the order added below, each pairing a command with two
                // resource key strings.
                List<Tuple<ICommand, string, string>> productMenuCommands = new List<Tuple<ICommand, string, string>>();
                // The close-case command is labelled here with the key for closing all jobs, while
                // its second key names closing the case.
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseAllJobs", "IDI_ActiveCorner_CloseCase"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.CloseActiveJobActivate, "IDS_ActiveCorner_CloseActiveJob", "IDI_ActiveCorner_CloseJob"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.SaveActive, "IDS_ActiveCorner_SaveActiveCase", "IDI_ActiveCorner_SaveActiveCase"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.AddJobActivate, "IDS_ActiveCorner_AddJob", "IDI_ActiveCorner_AddJob"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.StackImport, "IDS_ActiveCorner_ImportStack", "IDI_ActiveCorner_ImportStack"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.StackExport, "IDS_ActiveCorner_ExportStack", "IDI_ActiveCorner_ExportStack"));

                return productMenuCommands;
            }
        }
    }
}
