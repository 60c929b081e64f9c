using VelleVan.Helper;

namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Class for the registry management configuration of the GUI layer.
    /// </summary>
    /// <remarks>
    /// This is the default implementation for SW products without own changes to the configuration files. 
    /// </remarks>
    public class SiCRegistryManagementConfigurationDefault:
        SiIRegistryManagementConfiguration
    {
        /// <see cref="SiIRegistryManagementConfiguration.UseVersionSpecificRegistrySettings" />
        public virtual bool UseVersionSpecificRegistrySettings
        {
            get 
            {
                // Registry settings are shared across versions unless a derived configuration
                // returns true here.
                return false;
            }
        }

        /// <see cref="SiIRegistryManagementConfiguration.CompanyKey" />
        public virtual string CompanyKey
        {
            get
            {
                // This fixed key is returned on every call. Products that need a different key
                // override this property.
                return "EVVOVIK Dental Systems";
            }
        }
    }
}
