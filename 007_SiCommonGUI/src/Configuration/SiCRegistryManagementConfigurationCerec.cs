/*
 * Switches registry settings to version-specific storage; everything else follows the default.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCRegistryManagementConfigurationCerec : SiCRegistryManagementConfigurationDefault
    {
        public override bool UseVersionSpecificRegistrySettings => true;
    }
}
