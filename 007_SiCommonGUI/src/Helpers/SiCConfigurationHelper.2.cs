using System;
using SiCommonGUI.Managers;
using SiConfiguration;
using FenraNo;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Provides access to all user setting stored in app.config or register.
    /// </summary>
    public class SiCConfigurationHelper : SiIConfigurationHelper
    {
        #region Singleton

        /// <summary>
        /// Lazy creation without locking. Two threads could each build an instance, which is
        /// harmless only while the class has no state.
        /// </summary>
        private static SiCConfigurationHelper instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static SiCConfigurationHelper Instance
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
                instance = new SiCConfigurationHelper();
            }
        }

        #endregion Singleton

        #region Bool

        /// <summary>
        /// Gets the configuration bool.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <returns></returns>
        public Boolean GetConfigBool(SiEConfigScope scope, SiEConfigSection section, String key, Boolean defaultValue, Boolean useCache = true)
        {
            SiCConfigurationManager.SiEConfigScope sicScope;
            SiCConfigurationManager.SiEConfigSection sicSection;
            // The two enums are mapped by member name, so a name missing from the manager's enum
            // quietly returns the default.
            if (Enum.TryParse(scope.ToString(), out sicScope) && Enum.TryParse(section.ToString(), out sicSection))
            {
                return SiCConfigurationManager.Instance.GetConfigBool(sicScope, sicSection, key, defaultValue, useCache);
            }

            return defaultValue;
        }

        /// <summary>
        /// Sets the configuration bool.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, String key, Boolean value)
        {
            SiCConfigurationManager.SiEConfigScope sicScope;
            SiCConfigurationManager.SiEConfigSection sicSection;
            // If a name does not map, the write is silently dropped.
            if (Enum.TryParse(scope.ToString(), out sicScope) && Enum.TryParse(section.ToString(), out sicSection))
            {
                SiCConfigurationManager.Instance.SetConfigBool(sicScope, sicSection, key, value);
            }
        }

        #endregion

        #region Int

        /// <summary>
        /// Gets the configuration int.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <returns></returns>
        public Int32 GetConfigInt(SiEConfigScope scope, SiEConfigSection section, String key, Int32 defaultValue, Boolean useCache = true)
        {
            SiCConfigurationManager.SiEConfigScope sicScope;
            SiCConfigurationManager.SiEConfigSection sicSection;
            if (Enum.TryParse(scope.ToString(), out sicScope) && Enum.TryParse(section.ToString(), out sicSection))
            {
                return SiCConfigurationManager.Instance.GetConfigInt(sicScope, sicSection, key, defaultValue, useCache);
            }

            return defaultValue;
        }

        /// <summary>
        /// Sets the configuration int.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, String key, Int32 value)
        {
            SiCConfigurationManager.SiEConfigScope sicScope;
            SiCConfigurationManager.SiEConfigSection sicSection;
            // The same name mapping applies. A value that does not map is not stored.
            if (Enum.TryParse(scope.ToString(), out sicScope) && Enum.TryParse(section.ToString(), out sicSection))
            {
                SiCConfigurationManager.Instance.SetConfigInt(sicScope, sicSection, key, value);
            }
        }

        #endregion

        #region String

        /// <summary>
        /// Gets the configuration string.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="useCache">if set to <c>true</c> [use cache].</param>
        /// <returns></returns>
        public String GetConfigString(SiEConfigScope scope, SiEConfigSection section, String key, String defaultValue, Boolean useCache = true)
        {
            SiCConfigurationManager.SiEConfigScope sicScope;
            SiCConfigurationManager.SiEConfigSection sicSection;
            if (Enum.TryParse(scope.ToString(), out sicScope) && Enum.TryParse(section.ToString(), out sicSection))
            {
                return SiCConfigurationManager.Instance.GetConfigString(sicScope, sicSection, key, defaultValue, useCache);
            }

            return defaultValue;
        }

        /// <summary>
        /// Sets the configuration string.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, String key, String value)
        {
            SiCConfigurationManager.SiEConfigScope sicScope;
            SiCConfigurationManager.SiEConfigSection sicSection;
            // The same name mapping applies. A value that does not map is not stored.
            if (Enum.TryParse(scope.ToString(), out sicScope) && Enum.TryParse(section.ToString(), out sicSection))
            {
                SiCConfigurationManager.Instance.SetConfigString(sicScope, sicSection, key, value);
            }
        }

        #endregion
    }
}
