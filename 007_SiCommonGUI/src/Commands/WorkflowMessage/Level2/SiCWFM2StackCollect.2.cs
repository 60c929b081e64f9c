/*
 * Defines the stack-collection commands that import and export an element. Each wraps a level-2
 * stack-collect workflow-action message built from EWorkflowMessageMapLevel2StackCollect.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
  public class SiCWFM2StackCollect : SiCWFMLevel<SiCAPIMessageWorkflowActionStackCollectLevel2, SiCWFM2StackCollect>
  {
    /// <summary>
    /// The second string is the literal "ElementImport", not the field name, so renaming the field
    /// leaves it unchanged.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementImport = new SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2>("Import Element", "ElementImport", typeof(SiCWFM2StackCollect), false, false, new SiCAPIMessageWorkflowActionStackCollectLevel2(Consts.EWorkflowMessageMapLevel2StackCollect.StackElementImport));
    public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2> StackElementExport = new SiCWFMCommand<SiCAPIMessageWorkflowActionStackCollectLevel2>("Export Element", "ElementExport", typeof(SiCWFM2StackCollect), false, false, new SiCAPIMessageWorkflowActionStackCollectLevel2(Consts.EWorkflowMessageMapLevel2StackCollect.StackElementExport));
  } 
}
