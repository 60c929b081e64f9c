namespace SiCommonGUI.Configuration
{
    /// <summary>
    /// Implementation of the registry management configuration with settings for Connect software
    /// </summary>
    internal class SiCRegistryManagementConfigurationConnect : SiCRegistryManagementConfigurationDefault
    {
        /// <inheritdoc/>
        public override bool UseVersionSpecificRegistrySettings => true;
    }
}
