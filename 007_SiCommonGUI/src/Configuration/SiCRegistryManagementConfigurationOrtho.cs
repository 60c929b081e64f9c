/*
 * Ortho registry management keeps settings per version; everything else is inherited.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCRegistryManagementConfigurationOrtho : SiCRegistryManagementConfigurationDefault
    {
        public override bool UseVersionSpecificRegistrySettings => true;
    }
}
