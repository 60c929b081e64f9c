using System;
using System.Collections.Generic;
using System.Diagnostics;
using SiCommonGUI.Helpers;
using FenraNo;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Xml;
using VelleVan.Consts;
using SiCommonGUI.MessageHandler;
using SiCommonGUI.Configuration;
using FenraNo.Manager;
using FenraNo.Base;
using SiConfiguration;

namespace SiCommonGUI.Managers
{
    /// <summary>
    ///     The SiCConfigurationManager manages application configuration
    /// </summary>
    public partial class SiCConfigurationManager
    {
        /// <summary>
        /// The names after System and User are spellings of SiConfiguration.SiEConfigScope, which
        /// SiCConfigurationHelper maps here by name.
        /// </summary>
        public enum SiEConfigScope
        {
            System,
            User,
            CONFIG_SCOPE_CURRENT_USER = User,
            CS_USER = User,
            CurrentUser = User,
            esiUser = User
        }

        public enum SiEConfigSection
        {
            RememberedAnswers,
            MainWindow,
            LiveView,
            ToolAid,
            Usability,
            ConnectPortal,
            SmileDesignView,
            Debug,
            GridSettings,
            SidePanels,
            Help,
            ModelAnalysisView,
            HelpBar,
            PatientData,
            StepMenu,
            Root,
            Sounds,
            GUIConfig,
            FirstStartDialog,
            CS_RESPONSES = RememberedAnswers,
            TFCONFIG_NEVER_SHOW_AGAIN_SECTION = RememberedAnswers,
        }

        private SiIConfiguration _configuration;

        #region Instance

        private static SiCConfigurationManager instance;

        internal static void InitInstance()
        {
            if (instance == null)
            {
                instance = new SiCConfigurationManager();
            }
        }

        #endregion Instance



        #region Properties

        /// <summary>
        /// Gets or sets the time the button gui is displayed as pressed without being 
        /// actually pressed.
        /// 
        /// Note: this is so that a gui does not automatically feels disproportionally
        /// long when sending a command.
        /// </summary>
        public TimeSpan InstantGuiFeedbackDelay
        {
            get => _instantGuiFeedbackDelay;
            set => _instantGuiFeedbackDelay = value;
        }

        /// <summary>
        /// Gets or sets the time the button will be highlighted exclusively
        /// that it will not react to any input.
        /// </summary>
        public TimeSpan TouchGUIHighlightDelay
        {
            get => _touchGuiHighlightDelay;
            set => _touchGuiHighlightDelay = value;

        }

        /// <summary>
        /// Gets or sets the delay for that instant GUI Feedback stops show
        /// graphical feedback after some time to avoid optical issues
        /// </summary>
        public TimeSpan InstantGuiFeedbackAutoResetDelay
        {
            get => _instantGuiFeedbackAutoResetDelay;
            set => _instantGuiFeedbackAutoResetDelay = value;
        }

        #endregion Properties

        #region Construct

        private Dictionary<SiEConfigSection, string> dictSectionToPath = new Dictionary<SiEConfigSection, string>()
        {
            { SiEConfigSection.RememberedAnswers, "RememberedAnswers" },
            { SiEConfigSection.MainWindow, "UI/MainWindow"},
            { SiEConfigSection.LiveView, "UI/LiveView"},
            { SiEConfigSection.ToolAid, "UI/ToolAid"},
            { SiEConfigSection.Usability, "UI/Usability" },
            { SiEConfigSection.ConnectPortal, "ConnectPortal"},
            { SiEConfigSection.SmileDesignView, "UI/SmileDesign"},
            { SiEConfigSection.ModelAnalysisView, "UI/ModelAnalysis"},
            { SiEConfigSection.Debug, "Debug"},
            { SiEConfigSection.GridSettings, "UI/GridSettings"},
            { SiEConfigSection.SidePanels, "UI/SidePanels"},
            { SiEConfigSection.StepMenu, "UI/StepMenu"},
            { SiEConfigSection.Help, "UI/Help"},
            { SiEConfigSection.Root, "" },
            { SiEConfigSection.Sounds, "UI/Sounds"}

        };

        private SiCConfigurationManager()
        {
            messageQueueMsgData = new SiCCommandQueue<SiSSetValueMsgData>();
            messageQueueMsgData.ProcessCommand += OnMessageQueue_ProcessCommand;

            MessageDelegatesHandler.InterfaceSetValueMsgData += MessageDelegatesHandler_InterfaceSetValueMsgData;
        }

        #endregion Construct

        #region Utilities

        // registry sections
        private static readonly string MiniDumpsDirectory = Path.Combine(Path.GetTempPath(), "Evvovik Dental Systems GmbH", "MiniDumps");
        private static readonly String _registryKeyLicense = "LicenseAgreementAccepted";

        private SiCCommandQueue<SiSSetValueMsgData> messageQueueMsgData;



        /// <summary>
        /// Gets the setting for specified setting name
        /// </summary>
        /// <param name="name">The setting name</param>
        /// <returns>The string or an empty string, if the key can't be found.</returns>
        public string GetSetting(string name)
        {
            // let's get the config file instead registry keys
            string Product = TranslateProductTypeToString(SiCApplicationInformationManager.Instance.ProductInfo.eProduct);
            string appConfigPath = Application.ExecutablePath + ".config";

            if (!string.IsNullOrEmpty(name))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();

                    doc.Load(appConfigPath);
                    // The config section name is built from the product type, so each product
                    // reads its own Settings block; the setting name is spliced into the XPath
                    // unescaped, so a name holding a quote yields an invalid query, which the
                    // catch turns into an empty result.
                    string path = @"/configuration/applicationSettings/{{ApplicationName}}.Properties.Settings/setting[@name='{{SettingName}}']/value".Replace("{{ApplicationName}}", Product).Replace("{{SettingName}}", name);
                    XmlNode node = doc.SelectSingleNode(path);

                    if (node != null)
                    {
                        return node.InnerText;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Missing name, unreadable config file, bad XPath or absent node all end here, so
            // callers cannot tell "not set" from "set to empty".
            return string.Empty;

        }

        /// <summary>
        /// Gets the culture from os and than from cerec folders
        /// </summary>
        /// <param name="osCultureString"></param>
        /// <returns></returns>
        private CultureInfo GetCorrectCulture(string osCultureString)
        {
            // GET file path configurator exeutable
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            List<CultureInfo> neutralCultureList = new List<CultureInfo>();
            // Built before the null check so an unknown culture name throws here even when no
            // directory can be found.
            CultureInfo osCulture = new CultureInfo(osCultureString);
            if (directory == null)
            {
                return null;
            }

            // GET all the folders in LocCerec folder
            string[] dirs = Directory.GetDirectories(directory);
            foreach (string dir in dirs)
            {
                //GET the folders names
                string fileName = Path.GetFileName(dir);
                // Only subfolders whose names match a known culture name, ignoring case, count as
                // localization folders; any other folder is skipped.
                CultureInfo tempCulture = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(culture => string.Equals(culture.Name, fileName, StringComparison.CurrentCultureIgnoreCase));
                if (tempCulture != null)
                {
                    // This exact, case-sensitive match wins at once, so e.g. a "pl-PL" folder is
                    // chosen for an OS culture of "pl-PL" before any other folder is looked at.
                    if (fileName.Equals(osCultureString))
                    {
                        // IF folders are in the os culture we return that culture
                        return tempCulture;
                    }
                    // Despite the list name, only specific cultures such as "de-AT" are collected;
                    // a neutral folder such as "de" never becomes a fallback.
                    if (!tempCulture.IsNeutralCulture)
                    {
                        // IF folder not os culture Only add cultures that are not neutral
                        neutralCultureList.Add(tempCulture);
                    }
                }
            }
            // Fallback picks the first specific culture sharing the OS language, e.g. OS "de-CH"
            // with folders "de-AT" and "de-DE" gives whichever of those the directory listing
            // returns first; null if none shares it.
            return neutralCultureList.Where(culture => culture.TwoLetterISOLanguageName.Equals(osCulture.TwoLetterISOLanguageName)).FirstOrDefault();
        }

        /// <summary>
        /// Check the release configuration before load the language, and set the culture manager value
        /// </summary>
        public void InitStartupCulture()
        {
            string osCultureString = CultureInfo.CurrentCulture.Name;    // pl-PL
            // Always false here, so the branch that reads the older registry flag never runs.
            bool isBeta = false;


            // Usefull if the user change the country and language
            string cultureConfigValue = GetCulture();
            // True when the OS culture differs from the stored one, ignoring case; an empty stored
            // culture always counts as different.
            bool compareCulture = !osCultureString.Equals(cultureConfigValue, StringComparison.InvariantCultureIgnoreCase);

            // Check if the license agreement is accepted. If so, the culture cant be changed.
            Boolean licenseAccepted = GetLicenseAgreementAccepted() ;
            // Non-short-circuit & evaluates every operand; all are plain booleans, so the result
            // equals &&.
            if (!licenseAccepted & isBeta & compareCulture)
            {
                // IF the license Agreement have not been shown yet, check the old registry key and verify if we can remove it
                // Non War-Version olny
                licenseAccepted = GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiEConfigSection.MainWindow, _registryKeyLicense, defaultValue: true);
            }
            // The culture is only switched while the licence is not yet accepted; after acceptance
            // the stored culture is kept even if the OS language changed.
            if (!licenseAccepted & compareCulture)
            {
                // Check if a localization folder exists that matches the current culture
                CultureInfo culture = GetCorrectCulture(osCultureString);
                if (culture != null)
                {
                    // Culture found, set it. Other than the old version, the Configurator culture should not be changed, if the license Agreement is visible
                    SetCulture(culture.Name);
                }
            }
        }

        /// <summary>
        /// Sets the culture setting that is accessible by the Configurator
        /// </summary>
        /// <returns>
        /// True if successful, otherwise false
        /// </returns>
        public bool SetCulture(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                return false;
            }
            // The culture is stored first; the live language manager is only changed once that
            // succeeded, so both stay in step.
            if (!SiCConfigurationManagerBase.Instance.SetCulture(culture))
            {
                return false;
            }
            // An unknown culture name throws here after the culture has already been stored.
            SiCLanguageManager.CurrentCulture = new CultureInfo(culture);
            return true;
        }

        /// <summary>
        /// Gets the culture setting that is accessible by the Configurator
        /// </summary>
        /// <returns>
        /// The stored value, or the culture of the user interface while none is stored.
        /// </returns>
        public string GetCulture()
        {
            return SiCConfigurationManagerBase.Instance.GetCulture();
        }

        public string GetReleaseState()
        {
            return SiCConfigurationManagerBase.Instance.ReleaseState;
        }

        /// <summary>
        /// Sets the value located under attribute
        /// /configuration/applicationSettings/SiConfiguratorData/setting@name=settingsName/value
        /// </summary>
        /// <param name="settingsName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool SetAppSettingsTag(string settingsName, string value)
        {
            // let's get the config file instead registry keys
            string Product = TranslateProductTypeToString(SiCApplicationInformationManager.Instance.ProductInfo.eProduct);
            string appConfigPath = Application.ExecutablePath + ".config";

            // Rejects null values, but an empty string is allowed and is written as an empty
            // value.
            if (string.IsNullOrEmpty(settingsName) || value == null)
            {
                return false;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(appConfigPath);
                string path = @"/configuration/applicationSettings/{{ApplicationName}}.Properties.Settings/setting[@name='{{SettingsName}}']/value".Replace("{{ApplicationName}}", Product).Replace("{{SettingsName}}", settingsName);
                XmlNode node = doc.SelectSingleNode(path);
                // Only existing settings are updated; a setting absent from the config file is
                // never created and the method returns false.
                if (node != null)
                {
                    node.InnerText = value;
                    // Saving rewrites the whole config file next to the executable; a
                    // write-protected install folder makes this throw and the method returns
                    // false.
                    doc.Save(appConfigPath);
                    return true;
                }
            }
            catch (Exception)
            {
                // Ignored
            }
            return false;
        }

        /// <summary>
        /// Sets the value of Region
        /// </summary>
        /// <param name="region"></param>
        /// <returns>true if success</returns>
        public bool SetRegion(int region)
        {
            if (!SiCConfigurationManagerBase.Instance.SetRegion(region))
            {
                return false;
            }
            // The application information manager is only updated after the region was stored.
            SiCApplicationInformationManager.Instance.ForceSetRegionCountryID(region);
            return true;
        }

        /// <summary>
        /// Gets if License agreement has been accepted
        /// </summary>
        /// <returns></returns>
        public bool GetLicenseAgreementAccepted()
        {
            return SiCConfigurationManagerBase.Instance.GetLicenseAgreementAccepted();
        }

        /// <summary>
        /// Sets LicenseAgreementAccepted
        /// </summary>
        /// <param name="accepted"></param>
        /// <returns></returns>
        public bool SetLicenseAgreementAccepted(bool accepted)
        {
            return SiCConfigurationManagerBase.Instance.SetLicenseAgreementAccepted(accepted);
        }

        #endregion Utilities

        #region Registry

        private SiCRegistryHelper.SiERegistryScope ConvertConfigScopeToRegistryScope(SiEConfigScope scope)
        {
            switch (scope)
            {
                case SiEConfigScope.System:
                    return SiCRegistryHelper.SiERegistryScope.System;
                case SiEConfigScope.User:
                    return SiCRegistryHelper.SiERegistryScope.User;
                // Unknown scope values fall back to the user scope.
                default:
                    return SiCRegistryHelper.SiERegistryScope.User;
            }
        }

        /// <summary>
        /// Gets a boolean configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <param name="useCache">Gets or sets if the value should be read from cache</param>
        /// <returns>The value</returns>
        public bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool defaultValue, bool useCache = true)
        {
            return GetConfigBool(scope, section, string.Empty, key, defaultValue, useCache);
        }

        /// <summary>
        /// Gets a boolean configuration value
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="section">The section</param>
        /// <param name="subPath">The sub path</param>
        /// <param name="key">The key of the value</param>
        /// <param name="defaultValue">The default value</param>
        /// <param name="useCache">Whether to use the internal cache</param>
        /// <param name="isVersionSpecific">Whether it is version specific</param>
        /// <param name="versionDepth">The version depth</param>
        /// <param name="useBetaSubfolder">Whether to use a beta sub folder</param>
        /// <param name="useCommonPath">Whether to use a common path</param>
        /// <returns>The value</returns>
        public bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, bool defaultValue, bool useCache = true, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            // Booleans are stored as integers 1 and 0; any non-zero stored value reads as true.
            return SiCRegistryHelper.GetConfigInt(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder), key, defaultValue ? 1 : 0, useCache, useCommonPath) != 0;
        }

        /// <summary>
        /// Sets a boolean configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool value)
        {
            SetConfigBool(scope, section, string.Empty, key, value);
        }
        /// <summary>
        /// Sets a boolean configuration value
        /// </summary>
        /// <param name="scope">The scope</param>
        /// <param name="section">The section</param>
        /// <param name="subPath">The sub path</param>
        /// <param name="key">The key of the value</param>
        /// <param name="value">The value</param>
        /// <param name="isVersionSpecific">Whether it is version specific</param>
        /// <param name="versionDepth">The version depth</param>
        /// <param name="useBetaSubfolder">Whether to use a beta sub folder</param>
        /// <param name="useCommonPath">Whether to use a common path</param>
        public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, bool value, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            SiCRegistryHelper.SetConfigInt(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, subPath, isVersionSpecific, versionDepth, useBetaSubfolder), key, value ? 1 : 0, useCommonPath);
        }

        /// <summary>
        /// Gets whether the registry key has any set value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="isVersionSpecific">Whether it is version specific</param>
        /// <param name="versionDepth">The version depth</param>
        /// <param name="useBetaSubfolder">Whether to use a beta sub folder</param>
        /// <param name="useCommonPath">Whether to use a common path</param>
        public bool HasRegistryKeyAnyValue(SiEConfigScope scope, SiEConfigSection section, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            return SiCRegistryHelper.HasRegistryKeyAnyValue(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, string.Empty, isVersionSpecific, versionDepth, useBetaSubfolder), useCommonPath);
        }

        public bool HasRegistryKeyAnySetValues(SiEConfigScope scope, SiEConfigSection section, int compareValue, string[] exceptions, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false, bool useCommonPath = false)
        {
            return SiCRegistryHelper.HasRegistryKeyAnySetValues(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, string.Empty, isVersionSpecific, versionDepth, useBetaSubfolder), compareValue, exceptions, useCommonPath);
        }

        /// <summary>
        /// Gets a integer configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <param name="useCache">Gets or sets if the value should be read from cache</param>
        /// <returns>The value</returns>
        public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int defaultValue, bool useCache = true)
        {
            return GetConfigInt(scope, section, string.Empty, key, defaultValue, useCache);
        }

        /// <summary>
        /// Gets a integer configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="subPath">Gets or sets the sub path</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <param name="useCache">Gets or sets if the value should be read from cache</param>
        /// <param name="isVersionSpecific">Gets or sets if the value should be version specific</param>
        /// <returns>The value</returns>
        public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, int defaultValue, bool useCache = true, bool isVersionSpecific = false)
        {
            // This overload always uses the default version depth of 2 and no beta subfolder.
            return SiCRegistryHelper.GetConfigInt(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, subPath, isVersionSpecific), key, defaultValue, useCache);
        }

        /// <summary>
        /// Sets a integer configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int value)
        {
            SetConfigInt(scope, section, string.Empty, key, value);
        }

        /// <summary>
        /// Sets a integer configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="subPath">Gets or sets the sub path</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        /// <param name="isVersionSpecific">Gets or sets if the value should be version specific</param>
        public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, int value, bool isVersionSpecific = false)
        {
            SiCRegistryHelper.SetConfigInt(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, subPath, isVersionSpecific), key, value);
        }

        /// <summary>
        /// Gets a string configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <param name="useCache">Gets or sets if the value should be read from cache</param>
        /// <returns>The value</returns>
        public string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string defaultValue, bool useCache = true)
        {
            return GetConfigString(scope, section, string.Empty, key, defaultValue, useCache);
        }

        /// <summary>
        /// Gets a string configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="subPath">Gets or sets the sub path</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="defaultValue">Gets or sets the default value</param>
        /// <param name="useCache">Gets or sets if the value should be read from cache</param>
        /// <param name="isVersionSpecific">Gets or sets if the value should be version specific</param>
        /// <returns>The value</returns>
        public string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, string defaultValue, bool useCache = true, bool isVersionSpecific = false)
        {
            return SiCRegistryHelper.GetConfigString(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, subPath, isVersionSpecific), key, defaultValue, useCache);
        }

        /// <summary>
        /// Sets a string configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string key, string value)
        {
            SetConfigString(scope, section, string.Empty, key, value);
        }

        /// <summary>
        /// Sets a string configuration value
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        /// <param name="subPath">Gets or sets the sub path</param>
        /// <param name="key">Gets or sets the key</param>
        /// <param name="value">The value</param>
        /// <param name="isVersionSpecific">Gets or sets if the value should be version specific</param>
        public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, string value, bool isVersionSpecific = false)
        {
            SiCRegistryHelper.SetConfigString(ConvertConfigScopeToRegistryScope(scope), GetFullRegistryPath(section, subPath, isVersionSpecific), key, value);
        }

        /// <summary>
        /// Cleans a configuration section
        /// </summary>
        /// <param name="scope">Gets or sets the configuration scope</param>
        /// <param name="section">Gets or sets the section</param>
        public void CleanConfigurationSection(SiEConfigScope scope, SiEConfigSection section)
        {
            // Deletes the section's base key only; version-specific or sub-path keys below it are
            // removed only if the helper deletes recursively.
            SiCRegistryHelper.DeleteConfigKey(ConvertConfigScopeToRegistryScope(scope), TranslateSectionToPath(section));
        }

        /// <summary>
        /// Gets the full registry path
        /// </summary>
        /// <param name="section">The section</param>
        /// <param name="subPath">The sub path</param>
        /// <param name="isVersionSpecific">Whether it is version specific</param>
        /// <param name="versionDepth">The version depth</param>
        /// <param name="useBetaSubfolder">Whether to use a beta sub folder</param>
        /// <returns>The full registry path</returns>
        private string GetFullRegistryPath(SiEConfigSection section, string subPath, bool isVersionSpecific = false, int versionDepth = 2, bool useBetaSubfolder = false)
        {
            // get the path
            string sectionPath = TranslateSectionToPath(section);
            // With an empty sub path this still ends in a slash, e.g. MainWindow gives
            // "UI/MainWindow/"; the Root section gives "/".
            string fullPath = $"{sectionPath}/{subPath ?? string.Empty}";

            // use a version path if requested and it is not the root
            if (isVersionSpecific && Configuration.RegistryManagementConfiguration.UseVersionSpecificRegistrySettings)
            {
                // If ProductInfo is null the split is null and the plain path is kept; a null
                // sVersion still throws.
                var versionSplit = SiCApplicationInformationManager.Instance.ProductInfo?.sVersion.Split('.');

                // create a 4.0/V.R/S/... path if the first 2 version entries are valid
                if (versionSplit != null && versionSplit.Length >= 2 && versionSplit[0] != null && versionSplit[1] != null)
                {
                    string spath;
                    // The beta subfolder needs both a beta build and the caller's opt-in.
                    if (SiCApplicationInformationManager.Instance.IsBeta & useBetaSubfolder)
                    {
                        spath = $"Beta/{subPath}";
                    }
                    else
                    {
                        spath = subPath;
                    }

                    if (versionDepth == 3 && versionSplit.Length >= 3)
                    {
                        fullPath = $"{sectionPath}/{$"{versionSplit[0]}.{versionSplit[1]}"}/{versionSplit[2]}/{spath ?? string.Empty}";
                    }
                    else if (versionDepth >= 4 && versionSplit.Length >= 4)
                    {
                        fullPath = $"{sectionPath}/{$"{versionSplit[0]}.{versionSplit[1]}"}/{versionSplit[2]}/{versionSplit[3]}/{spath ?? string.Empty}";
                    }
                    else
                    {
                        fullPath = $"{sectionPath}/{$"{versionSplit[0]}.{versionSplit[1]}"}/{spath ?? string.Empty}";
                    }
                }
            }
            return fullPath;
        }

        public string TranslateSectionToPath(SiEConfigSection section)
        {
            if (dictSectionToPath.ContainsKey(section))
            {
                return dictSectionToPath[section];
            }
            // Sections without a mapping, such as HelpBar and PatientData, use their enum name as
            // the registry path.
            return section.ToString();
        }

        private Dictionary<EProduct, string> dictProductTypeToString = new Dictionary<EProduct, string>()
        {
            { EProduct.SiCerecGUI, "SiCerecGUI" },
            { EProduct.SiCerecConnectGUI, "SiCerecConnectGUI" },
            { EProduct.SiInLabGUI, "SiInLabGUI" },
            { EProduct.SiCERECPremiumGUI, "SiCERECPremiumGUI" },
            { EProduct.SiCERECPremiumStackGUI, "SiCERECPremiumStackGUI" },
            { EProduct.SiInLabStackGUI, "SiInLabStackGUI" },
            { EProduct.SiCerecOrthoGUI, "SiCerecOrthoGUI" }
        };

        private string TranslateProductTypeToString(EProduct productType)
        {
            if (dictProductTypeToString.ContainsKey(productType))
            {
                return dictProductTypeToString[productType];
            }
            // Unmapped products use their enum name as the Settings block name in the config file.
            return productType.ToString();
        }

    }
        #endregion Registry
}
