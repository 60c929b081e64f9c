/*
 * Step-menu settings for PrepCheck that allow narrow states and show the config close text label
 * when no other step is visible.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCStepMenuConfigurationPrepCheck : SiCStepMenuConfigurationDefault
    {
        public override bool AllowNarrowStates
        {
            get
            {
                return true;
            }
        }

        public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible
        {
            get { return true; }
        }
    }
}
