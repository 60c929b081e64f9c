/*
 * Defines four level-3 restoration commands: Back, Forward, ToolSelectionStart and Undo. The names
 * repeat the margin ones, but the commands are typed by the restoration level-3 message and take
 * their values from EWorkflowMessageMapLevel3Restoration. Each field is built once during type
 * initialization, with two false flags and SiCWFM3Restoration as the owning type.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level3
{
  public class SiCWFM3Restoration : SiCWFMLevel<SiCAPIMessageGUIEnableWindowRestorationLevel3, SiCWFM3Restoration>
  {
    /// <summary>
    /// Each line passes nameof of the field and an equal literal, so both strings are identical,
    /// for example "Back" and "Back". Renaming a field changes only the first string.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> Back = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(nameof(Back), "Back", typeof(SiCWFM3Restoration), false, false, new SiCAPIMessageGUIEnableWindowRestorationLevel3(Consts.EWorkflowMessageMapLevel3Restoration.Back));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> Forward = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(nameof(Forward), "Forward", typeof(SiCWFM3Restoration), false, false, new SiCAPIMessageGUIEnableWindowRestorationLevel3(Consts.EWorkflowMessageMapLevel3Restoration.Forward));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> ToolSelectionStart = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(nameof(ToolSelectionStart), "ToolSelectionStart", typeof(SiCWFM3Restoration), false, false, new SiCAPIMessageGUIEnableWindowRestorationLevel3(Consts.EWorkflowMessageMapLevel3Restoration.ToolSelectionStart));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> Undo = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3>(nameof(Undo), "Undo", typeof(SiCWFM3Restoration), false, false, new SiCAPIMessageGUIEnableWindowRestorationLevel3(Consts.EWorkflowMessageMapLevel3Restoration.Undo));
  }
}
