/*
 * Opts into quality-improvement participation only when the configuration manager reports the
 * release state "Beta".
 */
namespace SiCommonGUI.Configuration
{
    using SiCommonGUI.Managers;

    internal class SiCFirstStartDialogConfigurationCerec : SiCFirstStartDialogConfigurationDefault
    {
        public override bool ParticipateInQualityImprovement
        {
            get
            {
                // string.Equals is ordinal and case-sensitive here, so "beta" or "BETA" yields
                // false.
                return SiCConfigurationManager.Instance.GetReleaseState().Equals("Beta");
            }
        }
    }
}
