/*
 * Opts into quality improvement only when the configuration manager's release state equals "Beta",
 * checked again on every read.
 */
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    internal class SiCFirstStartDialogConfigurationConnect : SiCFirstStartDialogConfigurationDefault
    {
        public override bool ParticipateInQualityImprovement =>
            SiCConfigurationManager.Instance.GetReleaseState().Equals("Beta");
    }
}
