/*
 * Defines the four case-handling commands of the level-2 administration area. Each is built once
 * during static initialization from two strings, the owning class type, two false flags and a
 * message that wraps one member of EWorkflowMessageMapLevel2Administration.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
  public class SiCWFM2Administration : SiCWFMLevel<SiCAPIMessageGUIEnableWindowAdministrationLevel2, SiCWFM2Administration>
  {
    /// <summary>
    /// The first string is spaced text and the second is nameof of the field, so renaming the field
    /// changes it; for example, CreateCase gives "Create Case" and "CreateCase". In all four lines
    /// the enum member has the same name as the field.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> CreateCase = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>("Create Case", nameof(CreateCase), typeof(SiCWFM2Administration), false, false, new SiCAPIMessageGUIEnableWindowAdministrationLevel2(Consts.EWorkflowMessageMapLevel2Administration.CreateCase));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> OpenCase = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>("Open Case", nameof(OpenCase), typeof(SiCWFM2Administration), false, false, new SiCAPIMessageGUIEnableWindowAdministrationLevel2(Consts.EWorkflowMessageMapLevel2Administration.OpenCase));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> ImportCase = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>("Import Case", nameof(ImportCase), typeof(SiCWFM2Administration), false, false, new SiCAPIMessageGUIEnableWindowAdministrationLevel2(Consts.EWorkflowMessageMapLevel2Administration.ImportCase));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2> ExportCase = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowAdministrationLevel2>("Export Case", nameof(ExportCase), typeof(SiCWFM2Administration), false, false, new SiCAPIMessageGUIEnableWindowAdministrationLevel2(Consts.EWorkflowMessageMapLevel2Administration.ExportCase));
  }
}
