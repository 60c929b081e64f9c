/*
 * Binds the CAM level-2 message type to a mill command class with a single declared command field.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
    public class SiCWFM2Mill : SiCWFMLevel<SiCAPIMessageGUIEnableWindowCAMLevel2, SiCWFM2Mill>
    {
      public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAMLevel2> StartMilling;
    }
}
