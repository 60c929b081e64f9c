/*
 * Active-corner settings for the Ortho configuration: whether the corner expands on mouse-over,
 * judged from the current theme control style, and which commands fill the product menu. Each menu
 * entry pairs a workflow command with an IDS_ key and an IDI_ key, and entries appear in the order
 * of the Add calls.
 */
using SiCommonGUI.Commands;
using FenraNo;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace SiCommonGUI.Configuration
{
    internal class SiCActiveCornerConfigurationOrtho : SiCActiveCornerConfigurationDefault
    {
        /// <summary>
        /// Returns true for every control style except EControlStyle.Ortho, so with the Ortho style
        /// active mouse-over expansion is off. The style is read from SiCThemeSettings on each get,
        /// so a style change takes effect on the next read.
        /// </summary>
        public override bool IsAutoExpandOnMouseOverActive
        {
            get
            {
                if ( SiCThemeSettings.CurrentControlStyle != EControlStyle.Ortho )
                {
                    return true;
                }
                return false;
            }
        }
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                // A new list is built on every read, so a caller that edits the returned list does
                // not change what the next caller gets.
                List<Tuple<ICommand, string, string>> listOfCommands = new List<Tuple<ICommand, string, string>>();
                listOfCommands.Add( new Tuple<ICommand, string, string>( WorkflowMessage.Level1.SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseAllJobs", "IDI_ActiveCorner_CloseCase" ) );
                listOfCommands.Add( new Tuple<ICommand, string, string>( WorkflowMessage.Level1.SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase" ) );
                listOfCommands.Add( new Tuple<ICommand, string, string>( WorkflowMessage.Level1.SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs" ) );
                listOfCommands.Add( new Tuple<ICommand, string, string>( WorkflowMessage.Level2.SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase" ) );
                listOfCommands.Add( new Tuple<ICommand, string, string>( WorkflowMessage.Level2.SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase" ) );
                listOfCommands.Add( new Tuple<ICommand, string, string>( WorkflowMessage.Level1.SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins" ) );
                return listOfCommands;
            }
        }
    }

}
