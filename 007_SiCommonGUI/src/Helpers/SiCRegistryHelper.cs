/*
 * Reads and writes int and string settings under either a per-product root or a shared Common
 * root, in the HKLM or HKCU hive, using '/'-separated paths. Both roots are built once by the
 * static constructor from configuration and application info, which must be available at first
 * use. Each read and each write stores its value in an in-memory cache keyed by an MD5 of scope,
 * full path and name, so later cached reads skip the registry. A key that cannot be opened or a
 * missing value falls back to the caller's default, and registry exceptions while getting or
 * setting a value are swallowed.
 */
using Microsoft.Win32;
using VelleVan.Attributes;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SiCommonGUI.Helpers
{
    // Helper für häufige Registry Zugriffe
    public static class SiCRegistryHelper
    {
        /// <summary>
        /// System maps to HKEY_LOCAL_MACHINE and User to HKEY_CURRENT_USER.
        /// </summary>
        public enum SiERegistryScope
        {
            System,
            User
        }

        /// <summary>
        /// Runs on first use of the class; both roots end in '/', and callers' paths are appended
        /// to them directly.
        /// </summary>
        static SiCRegistryHelper()
        {
            var companyKey = SiCConfigurationManager.Instance.Configuration.RegistryManagementConfiguration.CompanyKey;
            var applicationName = SiCApplicationInformationManager.Instance.ProductInfo.sName;

            // e.g. company key "C" and product "P" give "Software/C/CADCAM/P/Settings/".
            _productPath = string.Format("Software/{0}/CADCAM/{1}/Settings/", companyKey, applicationName);
            _commonPath  = string.Format("Software/{0}/CADCAM/Common/Settings/", companyKey);
        }

        // returns int value for given registry value
        public static int GetConfigInt(SiERegistryScope scope, string path, string name, int defaultValue, bool useCache = true, bool useCommonPath = false)
        {
            // Starts as the default, which is what is returned when the key cannot be opened.
            var result = defaultValue;

            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            // Cache key includes the root path, so the same path and name under product and common
            // roots have separate cache entries.
            if (useCache && GetCachedInt(scope, heavyUsedPath + path, name, ref result))
            {
                return result;
            }

            // Opened read-only and never created, so a read adds no keys to the registry.
            var dict = GetKey(ConvertScopeToRegistryKey(scope), heavyUsedPath + path, false, false);
            if (dict != null)
            {
                // GetValue returns the default for an absent value; a stored value must be a DWORD
                // for this cast to int to succeed.
                result = (int)GetValue(dict, name, defaultValue);
                dict.Close();
            }

            // The result is cached whether or not it came from the registry, so a missing value
            // keeps returning the default from the cache until it is written through this class or
            // read with useCache false.
            SetCachedInt(scope, heavyUsedPath + path, name, result);

            return result;
        }

        // Writes a int value in registry
        public static void SetConfigInt(SiERegistryScope scope, string path, string name, int value, bool useCommonPath = false)
        {
            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            // Opened for write and created if missing, so absent keys along the path are made.
            var dict = GetKey(ConvertScopeToRegistryKey(scope), heavyUsedPath + path, true, true);
            if (dict != null)
            {
                // Stored as DWORD, which is what GetConfigInt casts back to int.
                SetValue(dict, name, value, RegistryValueKind.DWord);
                dict.Close();
            }

            // The cache is updated even if the key could not be opened, so later cached reads
            // return the value that was meant to be written.
            SetCachedInt(scope, heavyUsedPath + path, name, value);
        }

        // Liest den string vorhandenen Wert mit dem Namen name
        public static string GetConfigString(SiERegistryScope scope, string path, string name, string defaultValue, bool useCache = true, bool useCommonPath = false)
        {
            // Same flow as GetConfigInt, for string values.
            var result = defaultValue;

            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            if (useCache && GetCachedString(scope, heavyUsedPath + path, name, ref result))
            {
                return result;
            }

            var dict = GetKey(ConvertScopeToRegistryKey(scope), heavyUsedPath + path, false, false);
            if (dict != null)
            {
                // The stored value is expected to be a string for this cast.
                result = (string)GetValue(dict, name, defaultValue);
                dict.Close();
            }

            SetCachedString(scope, heavyUsedPath + path, name, result);

            return result;
        }

        // Schreibt den angegebenen string Wert in die registry.
        public static void SetConfigString(SiERegistryScope scope, string path, string name, string value, bool useCommonPath = false)
        {
            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            var dict = GetKey(ConvertScopeToRegistryKey(scope), heavyUsedPath + path, true, true);
            if (dict != null)
            {
                SetValue(dict, name, value, RegistryValueKind.String);
                dict.Close();
            }

            SetCachedString(scope, heavyUsedPath + path, name, value);
        }

        // Check if registry key has any value in its list of values
        public static bool HasRegistryKeyAnyValue(SiERegistryScope scope, string path, bool useCommonPath = false)
        {
            bool hasAnyValue = false;

            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            // Read-only and not created, so a missing key reports false.
            var dict = GetKey(ConvertScopeToRegistryKey(scope), heavyUsedPath + path, false, false);
            if (dict != null)
            {
                // Counts values only; subkeys do not make this true.
                if (dict.ValueCount > 0)
                {
                    hasAnyValue = true;
                }
            }

            return hasAnyValue;
        }

        // Check if any value in registry key is enabled and it is not in the excluded values list
        public static bool HasRegistryKeyAnySetValues(SiERegistryScope scope, string path, int compareValue, string[] excludedKeyNames, bool useCommonPath = false)
        {
            bool hasAnySetValue = false;

            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            var dict = GetKey(ConvertScopeToRegistryKey(scope), heavyUsedPath + path, false, false);
            if (dict != null)
            {
                var nameList = dict.GetValueNames();

                foreach (var keyName in nameList)
                {
                    // excludedKeyNames must not be null; matching is exact and case-sensitive.
                    if (!excludedKeyNames.Contains(keyName))
                    {
                        // Only the value names come from this registry key; each value is read
                        // from the user Usability section of SiCConfigurationManager with 1 as its
                        // default, not from this key.
                        int value = SiCConfigurationManager.Instance.GetConfigInt(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability,
                                                                                  keyName, 1);
                        if (value == compareValue)
                        {
                            hasAnySetValue = true;
                        }
                    }
                }
            }

            return hasAnySetValue;
        }

        #region Cache
        private static bool GetCachedInt(SiERegistryScope scope, string path, string name, ref int value)
        {
            string key = GetKeyForValue(scope, path, name);
            if (_intValCache.ContainsKey(key))
            {
                value = _intValCache[key];
                return true;
            }

            return false;
        }
        private static void SetCachedInt(SiERegistryScope scope, string path, string name, int value)
        {
            string key = GetKeyForValue(scope, path, name);
            // Removing and then adding acts as an overwrite; after the removal the check below
            // always passes.
            if (_intValCache.ContainsKey(key))
            {
                _intValCache.Remove(key);
            }

            if (!_intValCache.ContainsKey(key))
            {
                _intValCache.Add(key, value);
            }
        }

        private static bool GetCachedString(SiERegistryScope scope, string path, string name, ref string value)
        {
            string key = GetKeyForValue(scope, path, name);
            if (_stringValCache.ContainsKey(key))
            {
                value = _stringValCache[key];
                return true;
            }

            return false;
        }
        private static void SetCachedString(SiERegistryScope scope, string path, string name, string value)
        {
            string key = GetKeyForValue(scope, path, name);
            if (_stringValCache.ContainsKey(key))
            {
                _stringValCache.Remove(key);
            }

            if (!_stringValCache.ContainsKey(key))
            {
                _stringValCache.Add(key, value);
            }
        }

        private static string GetKeyForValue(SiERegistryScope scope, string path, string name)
        {
            // Scope number, full path and name are concatenated and hashed, e.g. User (1), path
            // "Software/C/CADCAM/P/Settings/X" and name "N" hash
            // "1Software/C/CADCAM/P/Settings/XN".
            return SiCMD5Helper.GetMd5Hash(((int) scope).ToString() + path + name);
        }
        #endregion

        /// <summary>
        /// Splits the key at its last '/' into a parent to open and a child to delete, e.g. "A/B/C"
        /// opens root+"A/B/" and deletes the tree "C"; a key without '/' is deleted directly under
        /// the root.
        /// </summary>
        public static void DeleteConfigKey(SiERegistryScope scope, string key, bool useCommonPath = false)
        {
            var parentKey = string.Empty;
            var subKey = key;

            var heavyUsedPath = useCommonPath ? _commonPath : _productPath;

            if (key.Contains(@"/"))
            {
                var lastSlashIndex = key.LastIndexOfAny(new char[] { '/' });
                parentKey = key.Substring(0, lastSlashIndex + 1);
                subKey = key.Substring(lastSlashIndex + 1);
            }

            // Opened for write but not created, so a missing parent means nothing is deleted.
            var regKey = GetKey(ConvertScopeToRegistryKey(scope), string.Format("{0}{1}", heavyUsedPath, parentKey), true, false);
            if (regKey != null)
            {
                // The child is opened and closed only to check that it exists, because
                // DeleteSubKeyTree throws for a missing subkey.
                var rk = regKey.OpenSubKey(subKey);
                if (rk != null)
                {
                    rk.Close();
                    regKey.DeleteSubKeyTree(subKey);
                }
                regKey.Close();
            }
        }

        private static RegistryKey ConvertScopeToRegistryKey(SiERegistryScope scope)
        {
            switch (scope)
            {
                case SiERegistryScope.System:
                    return Registry.LocalMachine;
                case SiERegistryScope.User:
                    return Registry.CurrentUser;
                default:
                    return null;
            }
        }

        // reads value of the key
        private static object GetValue(RegistryKey rk, string name, object defaultValue, RegistryValueOptions options = RegistryValueOptions.None)
        {
            if (rk == null)
                return null;

            object value = null;
            try
            {
                // Gives defaultValue when the name is absent; any exception makes this method
                // return null instead.
                value = rk.GetValue(name, defaultValue, options);
            }
            catch (Exception) { }
            return value;
        }

        // write to the key
        private static void SetValue(RegistryKey rk, string name, object value, RegistryValueKind valueKind)
        {
            if (rk == null)
                return;
            try
            {
                // Failures are swallowed, and callers get no sign that the write did not happen.
                rk.SetValue(name, value,  valueKind);
            }
            catch (Exception) { }
        }

        // get or create registry key path if it doesn't exist
        private static RegistryKey GetKey(RegistryKey baseKey, string path, bool writeAccess, bool createIfNotExists)
        {
            // First tries the whole path in one call; if that yields nothing, the path is walked
            // segment by segment.
            RegistryKey result = baseKey.OpenSubKey(path, writeAccess);

            if (result != null)
            {
                return result;   // reuse old key
            }

            var paths1 = path.Split(new char[] { '/' });

            RegistryKey rk = baseKey;   // start at base key

            foreach (var item in paths1)
            {
                result = rk.OpenSubKey(item, writeAccess);

                if (result == null && createIfNotExists)
                {
                    result = CreateKey(rk, item, writeAccess);
                }

                // Stops with null at the first segment that is missing and is not to be created.
                if (result == null) return null;       // sub key was not found in tree => abort

                rk = result;
            }

            return result;
        }

        // Registry key creation
        // create path in registry if it doesn't exist
        private static RegistryKey CreateKey(RegistryKey baseKey, string path, bool writeAccess)
        {
            // GetKey passes a single segment, so this split normally yields one item.
            var paths1 = path.Split(new char[] { '/' });

            RegistryKey rk = baseKey;   // start at base key

            foreach (var item in paths1)
            {
                // Opening first reuses an existing key; ReadWriteSubTree is requested only when
                // write access is needed.
                var result = rk.OpenSubKey(item, writeAccess);   // try to open key first

                if (result == null)
                    result = rk.CreateSubKey(item, writeAccess ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.Default);  // not exist => create

                if (result == null) return null;       // sub key could not be created

                rk = result;
            }

            return rk;
        }

        /// <summary>
        /// Set once in the static constructor; both end in '/'.
        /// </summary>
        private static string _productPath;
        private static string _commonPath;

        /// <summary>
        /// Nothing here clears these caches, so registry changes made outside this class are not
        /// seen by cached reads.
        /// </summary>
        private static Dictionary<string, int> _intValCache = new Dictionary<string, int>();
        private static Dictionary<string, string> _stringValCache = new Dictionary<string, string>();
    }
}
