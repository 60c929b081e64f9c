/*
 * Defines ten level-3 margin commands. Each one carries a margin message with the
 * EWorkflowMessageMapLevel3Margin member named like its field. The static fields are created once
 * during type initialization, in declaration order. Each receives two strings, SiCWFM3Margin as
 * the owning type, and two false flags.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level3
{
  public class SiCWFM3Margin : SiCWFMLevel<SiCAPIMessageGUIEnableWindowMarginLevel3, SiCWFM3Margin>
  {
    /// <summary>
    /// Both strings are "Back": nameof(Back) resolves at compile time to the field name, so it
    /// equals the literal that follows.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> Back = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(nameof(Back), "Back", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.Back));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> Forward = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(nameof(Forward), "Forward", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.Forward));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolSelectionStart = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(nameof(ToolSelectionStart), "ToolSelectionStart", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolSelectionStart));
    /// <summary>
    /// The two strings differ here: the first is "ToolNothing" from nameof and the second is the
    /// literal "NoTool". The enum member is still ToolNothing.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolNothing = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(nameof(ToolNothing), "NoTool", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolNothing));
    /// <summary>
    /// From here through ToolFormSubtract, the first string is short text and the second repeats
    /// the field name as a literal; for example, "Cut" and "ToolCut". Renaming a field will not
    /// update these literals.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolCut = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>("Cut", "ToolCut", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolCut));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolReplace = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>("Replace", "ToolReplace", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolReplace));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolSmooth = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>("Smooth", "ToolSmooth", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolSmooth));
    /// <summary>
    /// The first strings use symbols, "Form +" and "Form -", while the enum members are ToolFormAdd
    /// and ToolFormSubtract.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolFormAdd = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>("Form +", "ToolFormAdd", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolFormAdd));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> ToolFormSubtract = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>("Form -", "ToolFormSubtract", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.ToolFormSubtract));
    /// <summary>
    /// Undo goes back to the nameof-first form, which gives "Undo" twice.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3> Undo = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowMarginLevel3>(nameof(Undo), "Undo", typeof(SiCWFM3Margin), false, false, new SiCAPIMessageGUIEnableWindowMarginLevel3(Consts.EWorkflowMessageMapLevel3Margin.Undo));
  }
}
