/*
 * Turns on version-specific registry settings for Connect; the other registry options keep their
 * defaults.
 */
using SiCommonGUI.Managers;

namespace SiCommonGUI.Configuration
{
    internal class SiCRegistryManagementConfigurationConnect : SiCRegistryManagementConfigurationDefault
    {
        public override bool UseVersionSpecificRegistrySettings => true;
    }
}
