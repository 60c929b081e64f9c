/*
 * Enables feature hints for InLab by making CanShowFeatureHints always true.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCFeatureHintsConfigurationInLab : SiCFeatureHintsConfigurationDefault
    {
        public override bool CanShowFeatureHints => true;
    }
}
