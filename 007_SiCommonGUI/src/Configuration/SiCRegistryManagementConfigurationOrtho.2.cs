/*
 * Registry settings for Ortho, turning on version-specific registry settings.
 */
namespace SiCommonGUI.Configuration {

  internal class SiCRegistryManagementConfigurationOrtho : SiCRegistryManagementConfigurationDefault {
    public override bool UseVersionSpecificRegistrySettings => true;
  }
}
