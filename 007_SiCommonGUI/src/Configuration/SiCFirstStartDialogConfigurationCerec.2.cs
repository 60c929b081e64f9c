/*
 * Opts into quality improvement only when the configuration manager's release state equals "Beta",
 * compared case-sensitively; any other state returns false.
 */
using System;

using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    internal class SiCFirstStartDialogConfigurationCerec : SiCFirstStartDialogConfigurationDefault
    {
        #region properties

        public override bool ParticipateInQualityImprovement
        {
           get { return SiCConfigurationManager.Instance.GetReleaseState().Equals("Beta"); }
        }

        #endregion properties
    }
}
