/*
 * Default feature hint settings: feature hints are switched off.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCFeatureHintsConfigurationDefault : SiIFeatureHintsConfiguration
    {
        public virtual bool CanShowFeatureHints => false;
    }
}
