/*
 * Starts the statebar in full screen on create and shows the config close text label when no other
 * step is visible.
 */
using FenraNo.StepMenu;

namespace SiCommonGUI.Configuration
{
    internal class SiCStepMenuConfigurationConnect : SiCStepMenuConfigurationDefault
    {
        public override SiEStatebarStates StatebarOnCreate => SiEStatebarStates.FullScreen;
        public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible => true;
    }
}
