/*
 * Supplies a six-entry product menu that replaces the one inherited from
 * SiCActiveCornerConfigurationDefault. Each entry pairs a command from SiCWFM1 or SiCWFM2 with two
 * string keys, and the entries keep the order in which they are written.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;

namespace SiCommonGUI.Configuration
{
    internal class SiCActiveCornerConfigurationInLab : SiCActiveCornerConfigurationDefault
    {
        /// <summary>
        /// Expression-bodied, so every read builds a fresh list: a caller that adds or removes
        /// entries changes only its own copy, not what the next reader gets.
        /// </summary>
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands =>
            new List<Tuple<ICommand, string, string>>
            {
                new Tuple<ICommand, string, string>(SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseCase", "IDI_ActiveCorner_CloseCase"),
                new Tuple<ICommand, string, string>(SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"),
                new Tuple<ICommand, string, string>(SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"),
                new Tuple<ICommand, string, string>(SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"),
                new Tuple<ICommand, string, string>(SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"),
                new Tuple<ICommand, string, string>(SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins")
            };
    }
}
