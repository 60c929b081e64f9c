/*
 * Active-corner settings for Ortho. Auto-expand on mouse over follows the current theme. The
 * product menu lists six commands, each paired with two string keys, in the order they are added.
 */
namespace SiCommonGUI.Configuration {

  using System;
  using System.Collections.Generic;
  using System.Windows.Input;

  using SiCommonGUI.Commands.WorkflowMessage.Level1;
  using SiCommonGUI.Commands.WorkflowMessage.Level2;

  using FenraNo;

  internal class SiCActiveCornerConfigurationOrtho : SiCActiveCornerConfigurationDefault {

    /// <summary>
    /// Read on every access, so a change to SiCThemeSettings.CurrentControlStyle takes effect at
    /// once. It is true for every style except COS_DARK and false for COS_DARK.
    /// </summary>
    public override bool IsAutoExpandOnMouseOverActive { get { return SiCThemeSettings.CurrentControlStyle != EControlStyle.COS_DARK; } }

    public override List<Tuple<ICommand, string, string>> ProductMenuCommands {
      get {
        // A new list is built on each read, so a caller that adds or removes entries does not
        // change what the next caller receives.
        var Res = new List<Tuple<ICommand, string, string>>();
        Res.Add(new Tuple<ICommand, string, string>(SiCWFM1.CloseCaseActivate, "IDS_ActiveCorner_CloseAllJobs", "IDI_ActiveCorner_CloseCase"));
        Res.Add(new Tuple<ICommand, string, string>(SiCWFM1.Save, "IDS_ActiveCorner_SaveCase", "IDI_ActiveCorner_SaveCase"));
        Res.Add(new Tuple<ICommand, string, string>(SiCWFM1.SaveAs, "IDS_ActiveCorner_SaveCaseAs", "IDI_ActiveCorner_SaveCaseAs"));
        Res.Add(new Tuple<ICommand, string, string>(SiCWFM2.AdministrationImportCase, "IDS_ActiveCorner_ImportCase", "IDI_ActiveCorner_ImportCase"));
        Res.Add(new Tuple<ICommand, string, string>(SiCWFM2.AdministrationExportCase, "IDS_ActiveCorner_ExportCase", "IDI_ActiveCorner_ExportCase"));
        Res.Add(new Tuple<ICommand, string, string>(SiCWFM1.PluginsActivate, "IDS_ActiveCorner_Plugins", "IDI_ActiveCorner_Plugins"));

        return Res;
      }
    }
  }
}
