/*
 * Collects level-3 commands from the margin and restoration classes into one static class under
 * area-prefixed names; for example, MarginUndo reads SiCWFM3Margin.Undo. Each field reads the
 * source class's static field, and that read triggers the source class's static initialization
 * before the value is taken. The margin group exposes all ten margin commands. The restoration
 * group exposes Back, Forward and ToolSelectionStart.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level3
{
  public static class SiCWFM3
  {
    // Margin Command //
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginBack = SiCWFM3Margin.Back;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginForward = SiCWFM3Margin.Forward;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolSelectionStart = SiCWFM3Margin.ToolSelectionStart;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolNothing = SiCWFM3Margin.ToolNothing;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolCut = SiCWFM3Margin.ToolCut;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolReplace = SiCWFM3Margin.ToolReplace;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolSmooth = SiCWFM3Margin.ToolSmooth;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolFormAdd = SiCWFM3Margin.ToolFormAdd;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginToolFormSubtract = SiCWFM3Margin.ToolFormSubtract;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> MarginUndo = SiCWFM3Margin.Undo;

    // Restoration Command //
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> RestorationBack = SiCWFM3Restoration.Back;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> RestorationForward = SiCWFM3Restoration.Forward;
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowRestorationLevel3> RestorationToolSelectionStart = SiCWFM3Restoration.ToolSelectionStart;
  }
}
