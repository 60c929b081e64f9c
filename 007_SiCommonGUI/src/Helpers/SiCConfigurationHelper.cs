/*
 * Passes configuration reads and writes from the GUI layer to the SiCConfigurationManager
 * singleton. Each Get or Set method first converts its scope and section into the SiConfiguration
 * enums by matching member names, using ToString and Enum.TryParse, and then forwards the key and
 * other arguments to the manager unchanged. If either name has no match, getters return the
 * caller's default and setters do nothing, and no error is raised. The helper itself is a
 * singleton that is created on first access through Instance.
 */
using SiCommonGUI.Managers;
using FenraNo;
using System;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// A Helper class for configurations
    /// </summary>
    public class SiCConfigurationHelper : SiIConfigurationHelper
    {
        /// <summary>
        /// Stays null until Instance or InitInstance runs for the first time.
        /// </summary>
        private static SiCConfigurationHelper instance;
        /// <summary>
        /// Gets the instance for this helper class.
        /// </summary>
        public static SiCConfigurationHelper Instance
        {
            get
            {
                // Each read goes through InitInstance first, so this getter never returns null.
                InitInstance();
                return instance;
            }
        }

        internal static void InitInstance()
        {
            // Creates the object only when none exists, so later calls keep returning the same
            // instance.
            if (instance == null)
                instance = new SiCConfigurationHelper();
        }

        /// <inheritdoc/>
        public bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool defaultValue, bool useCache = true)
        {
            // The conversion uses the ToString text, so the two enum types line up only where
            // their member names match. If either parse fails, the manager is never called.
            if (Enum.TryParse(scope.ToString(), out SiConfiguration.SiEConfigScope configScope) &&
                Enum.TryParse(section.ToString(), out SiConfiguration.SiEConfigSection configSection))
            {
                return SiCConfigurationManager.Instance.GetConfigBool(configScope, configSection, key, defaultValue, useCache);
            }
            // Reached when the scope or section has no matching SiConfiguration member, so the
            // caller's default comes back unchanged.
            return defaultValue;
        }

        /// <inheritdoc/>
        public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool value)
        {
            if (Enum.TryParse(scope.ToString(), out SiConfiguration.SiEConfigScope configScope) &&
                Enum.TryParse(section.ToString(), out SiConfiguration.SiEConfigSection configSection))
            {
                // A write whose scope or section cannot be mapped is dropped without any signal to
                // the caller.
                SiCConfigurationManager.Instance.SetConfigBool(configScope, configSection, key, value);
            }
        }

        /// <inheritdoc/>
        public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int defaultValue, bool useCache = true)
        {
            if (Enum.TryParse(scope.ToString(), out SiConfiguration.SiEConfigScope configScope) &&
                Enum.TryParse(section.ToString(), out SiConfiguration.SiEConfigSection configSection))
            {
                // useCache is passed through unchanged, and the manager decides what it means.
                return SiCConfigurationManager.Instance.GetConfigInt(configScope, configSection, key, defaultValue, useCache);
            }
            return defaultValue;
        }

        /// <inheritdoc/>
        public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int value)
        {
            if (Enum.TryParse(scope.ToString(), out SiConfiguration.SiEConfigScope configScope) &&
                Enum.TryParse(section.ToString(), out SiConfiguration.SiEConfigSection configSection))
            {
                SiCConfigurationManager.Instance.SetConfigInt(configScope, configSection, key, value);
            }
        }

        /// <inheritdoc/>
        public string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string defaultValue, bool useCache = true)
        {
            if (Enum.TryParse(scope.ToString(), out SiConfiguration.SiEConfigScope configScope) &&
                Enum.TryParse(section.ToString(), out SiConfiguration.SiEConfigSection configSection))
            {
                return SiCConfigurationManager.Instance.GetConfigString(configScope, configSection, key, defaultValue, useCache);
            }
            return defaultValue;
        }

        /// <inheritdoc/>
        public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string value)
        {
            if (Enum.TryParse(scope.ToString(), out SiConfiguration.SiEConfigScope configScope) &&
                Enum.TryParse(section.ToString(), out SiConfiguration.SiEConfigSection configSection))
            {
                SiCConfigurationManager.Instance.SetConfigString(configScope, configSection, key, value);
            }
        }
    }
}
