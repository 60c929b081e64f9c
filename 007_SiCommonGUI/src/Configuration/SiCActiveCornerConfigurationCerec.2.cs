/*
 * Configures the active corner for this product variant. Auto-expand on mouse-over depends on the
 * current control style. The product menu is a fixed list of seven workflow commands, each paired
 * with two resource key strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using FenraNo;

using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;

namespace SiCommonGUI.Configuration
{
    internal class SiCActiveCornerConfigurationCerec : SiCActiveCornerConfigurationDefault
    {
        #region Properties

        public override bool IsAutoExpandOnMouseOverActive
        {
            // Auto-expand is off only while the theme's control style is NewNarrow, and any other
            // style turns it on. The style is read on every get, so a style change takes effect at
            // the next read.
            get { return SiCThemeSettings.CurrentControlStyle != EControlStyle.NewNarrow; }
        }

        public override List<Tuple<ICommand, string, string>> ProductMenuCommands
        {
            get
            {
                // A new list is built on every get, so a caller that edits the returned list does
                // not change what the next caller receives.
                List<Tuple<ICommand, string, string>> productMenuCommands = new List<Tuple<ICommand, string, string>>();
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_StartScreen", "IDI_ActiveCorner_StartScreen"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins"));
                productMenuCommands.Add(new Tuple<ICommand, string, string>(SiCWFM1.PortalActivate, "IDS_ActiveCorner_StartCerecConnect", "IDI_ActiveCorner_StartCerecConnect"));

                return productMenuCommands;
            }
        }
        #endregion Properties
    }
}
