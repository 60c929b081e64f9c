/*
 * Ties the CAI level-2 message type to an acquisition command class that defines no commands.
 */
using VelleVan;

namespace SiCommonGUI.Commands.WorkflowMessage.Level2
{
    public class SiCWFM2Acquisition : SiCWFMLevel<SiCAPIMessageGUIEnableWindowCAILevel2, SiCWFM2Acquisition>
    {

    }
}
