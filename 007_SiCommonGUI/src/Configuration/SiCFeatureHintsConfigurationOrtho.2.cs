/*
 * Feature-hint settings for Ortho: feature hints can be shown.
 */
namespace SiCommonGUI.Configuration {
  internal class SiCFeatureHintsConfigurationOrtho : SiCFeatureHintsConfigurationDefault {

    public override bool CanShowFeatureHints {
      get { return true; }
    }

  }
}
