/*
 * Registry settings for PrepCheck that turn on version-specific registry settings; everything else
 * is inherited.
 */
namespace SiCommonGUI.Configuration
{
    internal class SiCRegistryManagementConfigurationPrepCheck : SiCRegistryManagementConfigurationDefault
    {
        public override bool UseVersionSpecificRegistrySettings
        {
            get
            {
                return true;
            }
        }
    }
}
