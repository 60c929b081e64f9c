/*
 * Parameter settings for Ortho; CanUseCompactParameters always returns true.
 */
namespace SiCommonGUI.Configuration {
  public class SiCParameterConfigurationOrtho : SiCParameterConfigurationDefault {
    public override bool CanUseCompactParameters() {
      return true;
    }
  }
}
