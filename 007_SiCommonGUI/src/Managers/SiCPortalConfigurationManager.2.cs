using SiCommonPortalInterface;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// The SiCPortalConfigurationManager manages portal configuration
    /// </summary>
    internal class SiCPortalConfigurationManager
    {
        /// <summary>
        /// Every portal value is stored under the ConnectPortal section, at the "ConnectPortal"
        /// registry path.
        /// </summary>
        private SiCConfigurationManager.SiEConfigSection sectionPortal = SiCConfigurationManager.SiEConfigSection.ConnectPortal;

        #region Instance

        private static SiCPortalConfigurationManager instance;

        /// <summary>
        /// Lazy creation without locking; two threads on first access may each create an instance.
        /// </summary>
        public static SiCPortalConfigurationManager Instance
        {
            get
            {
                InitInstance();
                return instance;
            }
        }

        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCPortalConfigurationManager();
            }
        }

        #endregion Instance

        /// <summary>
        /// Gets a integer configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the scope</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <returns>The value</returns>
        public int GetConfigInt(SiEPortalConfigScope scope, string key, int defaultValue)
        {
            // Portal reads and writes always use the non-version-specific path, so values are
            // shared across program versions.
            return SiCConfigurationManager.Instance.GetConfigInt(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, defaultValue);
        }

        /// <summary>
        /// Sets a integer configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        public void SetConfigInt(SiEPortalConfigScope scope, string key, int value)
        {
            SiCConfigurationManager.Instance.SetConfigInt(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, value);
        }

        /// <summary>
        /// Gets a string configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <returns>The value</returns>
        public string GetConfigString(SiEPortalConfigScope scope, string key, string defaultValue)
        {
            return SiCConfigurationManager.Instance.GetConfigString(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, defaultValue);
        }

        /// <summary>
        /// Sets a string configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        public void SetConfigString(SiEPortalConfigScope scope, string key, string value)
        {
            SiCConfigurationManager.Instance.SetConfigString(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, value);
        }

        /// <summary>
        /// Gets a boolean configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <returns>The value</returns>
        public bool GetConfigBool(SiEPortalConfigScope scope, string key, bool defaultValue)
        {
            return SiCConfigurationManager.Instance.GetConfigBool(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, defaultValue);
        }

        /// <summary>
        /// Sets a boolean configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        public void SetConfigBool(SiEPortalConfigScope scope, string key, bool value)
        {
            SiCConfigurationManager.Instance.SetConfigBool(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, value);
        }

        private SiCConfigurationManager.SiEConfigScope ConvertPortalConfigScopeToRegistryScope(SiEPortalConfigScope scope)
        {
            switch (scope)
            {
                case SiEPortalConfigScope.System:
                    return SiCConfigurationManager.SiEConfigScope.System;
                case SiEPortalConfigScope.User:
                    return SiCConfigurationManager.SiEConfigScope.User;
                // Unknown portal scope values fall back to the user scope, matching the main
                // manager.
                default:
                    return SiCConfigurationManager.SiEConfigScope.User;
            }
        }
    }
}
