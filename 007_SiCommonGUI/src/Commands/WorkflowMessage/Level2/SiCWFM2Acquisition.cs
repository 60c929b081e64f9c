/*
 * Level-two acquisition group that binds its message type and declares no commands.
 */
using VelleVan;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2 {
    public class SiCWFM2Acquisition : SiCWFMLevel<SiCAPIMessageGUIEnableWindowCAILevel2, SiCWFM2Acquisition> {
    }
}
