/*
 * About-screen settings for PrepCheck that hide the version-info grid button and left-align the
 * demo tag; every other member is inherited from the default about-screen configuration.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCAboutScreenConfigurationPrepCheck : SiCAboutScreenConfigurationDefault
    {
        public override bool ShowVersionInfoGridButton
        {
            get
            {
                return false;
            }
        }

        public override bool DemoTagHorizontalAlignmentLeft
        {
            get
            {
                return true;
            }
        }
    }
}
