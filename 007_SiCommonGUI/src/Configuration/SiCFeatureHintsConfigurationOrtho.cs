/*
 * Feature-hints settings for Ortho that allow feature hints to be shown; all other settings are
 * inherited.
 */
using SiCommonGUI.Commands;

namespace SiCommonGUI.Configuration
{
    internal class SiCFeatureHintsConfigurationOrtho : SiCFeatureHintsConfigurationDefault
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
