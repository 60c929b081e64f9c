/*
 * Allows feature hints to be shown for this variant; other settings come from the default class.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCFeatureHintsConfigurationCerec : SiCFeatureHintsConfigurationDefault
    {
        #region properties

        public override bool CanShowFeatureHints
        {
            get { return true; }
        }

        #endregion properties
    }
}
