/*
 * Level-two mill group bound to the CAM level-two window message type, with one command field,
 * StartMilling.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2 {
    public class SiCWFM2Mill : SiCWFMLevel<SiCAPIMessageGUIEnableWindowCAMLevel2, SiCWFM2Mill> {
        public static readonly SiCWFMCommand<SiCAPIMessageGUIEnableWindowCAMLevel2> StartMilling;
    }
}
