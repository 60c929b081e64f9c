/*
 * Defines three level-2 restoration commands: ActivateElement, SetCamera and Zoom. Each one
 * carries a CAD level-2 message built from EWorkflowMessageMapCAD, not from a level-2-specific
 * enum.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
  public class SiCWFM2Restoration : SiCWFMLevel<SiCAPIMessageGUIEnableWindowCADLevel2, SiCWFM2Restoration>
  {
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> ActivateElement = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>("Activate Element", nameof(ActivateElement), typeof(SiCWFM2Restoration), false, false, new SiCAPIMessageGUIEnableWindowCADLevel2(Consts.EWorkflowMessageMapCAD.ActivateElement));
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> SetCamera = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>("Set Camera", nameof(SetCamera), typeof(SiCWFM2Restoration), false, false, new SiCAPIMessageGUIEnableWindowCADLevel2(Consts.EWorkflowMessageMapCAD.SetCamera));
    /// <summary>
    /// Here nameof comes first and the literal second, the reverse of the two lines above. Both
    /// strings are "Zoom", so the values are the same in either order.
    /// </summary>
    public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2> Zoom = new SiCWFMCommand<SiCAPIMessageGUIEnableWindowCADLevel2>(nameof(Zoom), "Zoom", typeof(SiCWFM2Restoration), false, false, new SiCAPIMessageGUIEnableWindowCADLevel2(Consts.EWorkflowMessageMapCAD.Zoom));
  }
}
