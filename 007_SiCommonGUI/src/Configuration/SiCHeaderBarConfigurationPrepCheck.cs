/*
 * Header-bar settings for PrepCheck: buttons use the PrepCheck style key from
 * HeaderBarButtonStyleManager, help is reported as unavailable and the patient-data button is
 * disabled.
 */
using FenraNo;
using SiCommonGUI.Controls.CrystalLayer;
using System.Windows;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Configuration
{
    internal class SiCHeaderBarConfigurationPrepCheck : SiCHeaderBarConfigurationDefault
    {
        /// <summary>
        /// The key is fetched from the static manager on each get.
        /// </summary>
        public override ComponentResourceKey HeaderBarButtonStyle
        {
            get
            {
                return HeaderBarButtonStyleManager.PrepCheckHeaderBarStyle;
            }
        }

        public override bool IsHelpAvailable
        {
            get
            {
                return false;
            }
        }

        public override bool EnablePatientDataButton
        {
            get
            {
                return false;
            }
        }
    }
}
