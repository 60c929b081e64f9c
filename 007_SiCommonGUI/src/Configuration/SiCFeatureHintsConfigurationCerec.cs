/*
 * Allows feature hints unconditionally for this variant and inherits the rest from the default.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCFeatureHintsConfigurationCerec : SiCFeatureHintsConfigurationDefault
    {
        public override bool CanShowFeatureHints
        {
            get
            {
                return true;
            }
        }
    }
}
