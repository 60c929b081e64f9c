/*
 * Active-corner settings for PrepCheck: mouse-over expansion uses the same control-style test as
 * the Ortho variant, and the product menu holds three entries (import, export and save-as) built
 * fresh on each read.
 */
using FenraNo;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace SiCommonGUI.Configuration
{
    internal class SiCActiveCornerConfigurationPrepCheck : SiCActiveCornerConfigurationDefault
    {
        public override bool IsAutoExpandOnMouseOverActive
        {
            get 
            {
                // Expand through mouse movement only when it is not 'Ortho Mode'
                if( SiCThemeSettings.CurrentControlStyle != EControlStyle.Ortho )
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The commands are qualified with Commands. because this file has no using for
        /// SiCommonGUI.Commands; inside SiCommonGUI.Configuration that name resolves through the
        /// enclosing SiCommonGUI namespace. The third entry pairs the SaveAs command with
        /// IDI_ActiveCorner_CreatePDFReport as its IDI_ key.
        /// </summary>
        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                List<Tuple<ICommand, string, string>> listOfCommands = new List<Tuple<ICommand, string, string>>();

                listOfCommands.Add( new Tuple<ICommand, string, string>( Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase" ) );
                listOfCommands.Add( new Tuple<ICommand, string, string>( Commands.WorkflowMessage.Level2.SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase" ) );
                listOfCommands.Add(new Tuple<ICommand, string, string>(Commands.WorkflowMessage.Level1.SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_CreatePDFReport"));

                return listOfCommands;
            }
        }

    }
}
