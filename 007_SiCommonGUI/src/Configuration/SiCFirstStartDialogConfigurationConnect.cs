using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Cerecconnect specifc implementation of the firststartdialogconfiguration
    /// </summary>
    internal class SiCFirstStartDialogConfigurationConnect : SiCFirstStartDialogConfigurationDefault
    {
        /// <summary>
        /// Export all data to particpate in quality improvement visibility
        /// </summary>
        public override bool ParticipateInQualityImprovement
        {
            // True only when the release state is exactly "Beta"; string Equals is case-sensitive,
            // so "beta" gives false.
            get
            {
                //For the beta version we have to implement this configurable checkbox manually.
                return SiCConfigurationManager.Instance.GetReleaseState().Equals("Beta");
            }
        }
    }
}
