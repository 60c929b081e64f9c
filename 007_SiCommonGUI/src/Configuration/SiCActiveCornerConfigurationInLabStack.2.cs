/*
 * Supplies a seven-entry product menu that replaces the inherited one. It is built only from
 * SiCWFM1 commands, each paired with two string keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SiCommonGUI.Commands.WorkflowMessage.Level1;

namespace SiCommonGUI.Configuration
{
    internal class SiCActiveCornerConfigurationInLabStack : SiCActiveCornerConfigurationDefault
    {
        /// <summary>
        /// Every read returns a new list. CloseCaseActivate appears here with a different first
        /// string than in SiCActiveCornerConfigurationInLab but the same second string, and Save
        /// keeps identical strings in both menus.
        /// </summary>
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands =>
            new List<Tuple<ICommand, string, string>>
            {
                new Tuple<ICommand, string, string>(SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseAllJobs", "IDI_ActiveCorner_CloseCase"),
                new Tuple<ICommand, string, string>(SiCWFM1.CloseActiveJobActivate, "IDS_ActiveCorner_CloseActiveJob", "IDI_ActiveCorner_CloseJob"),
                new Tuple<ICommand, string, string>(SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"),
                new Tuple<ICommand, string, string>(SiCWFM1.SaveActive, "IDS_ActiveCorner_SaveActiveCase", "IDI_ActiveCorner_SaveActiveCase"),
                new Tuple<ICommand, string, string>(SiCWFM1.AddJobActivate, "IDS_ActiveCorner_AddJob", "IDI_ActiveCorner_AddJob"),
                new Tuple<ICommand, string, string>(SiCWFM1.StackImport, "IDS_ActiveCorner_ImportStack", "IDI_ActiveCorner_ImportStack"),
                new Tuple<ICommand, string, string>(SiCWFM1.StackExport, "IDS_ActiveCorner_ExportStack", "IDI_ActiveCorner_ExportStack")
            };
    }
}
