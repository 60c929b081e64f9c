/*
 * Supplies the entries of the active corner's product menu. Each tuple pairs a workflow command
 * from the level-1 or level-2 command classes with a text resource key and an icon resource key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using SiCommonGUI.Commands.WorkflowMessage.Level1;
using SiCommonGUI.Commands.WorkflowMessage.Level2;

using FenraNo.ControlCustomization;

namespace SiCommonGUI.Configuration
{
	internal class SiCActiveCornerConfigurationConnect : SiCActiveCornerConfigurationDefault
	{
		/// <summary>
		/// Tuples of command, text key and icon key which have to be displayed in the product menu
		/// </summary>
		public override List<Tuple<ICommand, string, string>> ProductMenuCommands
		{
			get
			{
				// Every read builds a new list, so a caller that changes the list does not change
				// what later reads return. The menu entries follow the order in which they are
				// added below.
				var tt = new List<Tuple<ICommand, string, string>>();
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_StartScreen", "IDI_ActiveCorner_StartScreen"));
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"));
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"));
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"));

				// These last two entries come after the import and export pair, so they end the
				// list.
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins"));
				tt.Add(new Tuple<ICommand, string, string>(SiCWFM1.StartApplication, "IDS_ActiveCorner_StartCerec", "IDI_ActiveCorner_StartCerec"));
				return tt;
			}
		}
	}
}
