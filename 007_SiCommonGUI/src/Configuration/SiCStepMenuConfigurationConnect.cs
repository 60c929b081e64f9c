using FenraNo.StepMenu;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Configuration class for Connect.
    /// </summary>
    internal class SiCStepMenuConfigurationConnect : SiCStepMenuConfigurationDefault
    {
        /// <inheritdoc/>
        public override SiEStatebarStates StatebarOnCreate => SiEStatebarStates.ShowPermanently;

        /// <inheritdoc/>
        public override bool ShowConfigCloseTextLabelWhenNoOtherStepIsVisible => true;
    }
}
