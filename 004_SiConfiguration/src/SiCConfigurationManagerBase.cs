using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace SiConfiguration
{
	/// <summary>
	/// Keeps the configuration of the application: one JSON file per scope, in the folder of the
	/// version under SiCJsonConfigHelper.ConfigurationFilePath, with one object per section. A
	/// sub path is an object within the section.
	/// </summary>
	public class SiCConfigurationManagerBase
	{
		private const string LicenseAgreementAcceptedKey = "LicenseAgreementAccepted";
		private const string RegionKey = "Region";
		private const string CultureKey = "Culture";
		private const string ConformityKey = "Conformity";
		private const string ReleaseStateKey = "Configuration";
		private static readonly string MiniDumpsDirectory = Path.Combine(Path.GetTempPath(), "Evvovik Dental Systems GmbH", "MiniDumps");

		private static SiCConfigurationManagerBase instance;

		/// <summary>
		/// The files read so far, by scope. Deinitialize drops them.
		/// </summary>
		private readonly Dictionary<SiEConfigScope, JObject> configurations = new Dictionary<SiEConfigScope, JObject>();

		private SiCConfigurationManagerBase()
		{
		}

		public static SiCConfigurationManagerBase Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SiCConfigurationManagerBase();
				}
				return instance;
			}
		}

		/// <summary>
		/// The product version, for example "5.2.1"; its settings folder is "5.2". The version of
		/// the entry assembly until the product sets it.
		/// </summary>
		public string Version { get; set; } = Assembly.GetEntryAssembly()?.GetName().Version.ToString(3);

		public bool IsBeta { get; set; }

		public bool IsCerecOrtho { get; set; }

		public bool IsRC { get; set; }

		public bool IsMDR { get; set; }

		public bool IsDevVersion { get; set; }

		/// <summary>
		/// The product, for example "SiCerecGUI": the settings block of the product in the
		/// configuration file of its executable.
		/// </summary>
		public string Product { get; set; }

		/// <summary>
		/// The executable of the product; its configuration file is this path with ".config".
		/// </summary>
		public string ExecutablePath { get; set; }

		/// <summary>
		/// With it, a value that is read or written as version specific is kept in an object named
		/// after the version without its last number, within its section.
		/// </summary>
		public bool UseVersionSpecificSettings { get; set; }

		public bool GetLicenseAgreementAccepted()
		{
			return GetConfigBool(SiEConfigScope.Installation, SiEConfigSection.Root, LicenseAgreementAcceptedKey, false, false);
		}

		public bool SetLicenseAgreementAccepted(bool accepted)
		{
			return SetConfig(SiEConfigScope.Installation, SiEConfigSection.Root, LicenseAgreementAcceptedKey, accepted);
		}

		/// <summary>
		/// The stored numeric region code as text, empty when none is stored.
		/// </summary>
		public string GetRegion()
		{
			return GetConfig(SiEConfigScope.Installation, SiEConfigSection.Root, RegionKey, string.Empty);
		}

		public bool SetRegion(int region)
		{
			return SetConfig(SiEConfigScope.Installation, SiEConfigSection.Root, RegionKey, region);
		}

		/// <summary>
		/// The stored culture name, the culture of the user interface while none is stored.
		/// </summary>
		public string GetCulture()
		{
			return GetConfig(SiEConfigScope.Installation, SiEConfigSection.Root, CultureKey, CultureInfo.CurrentUICulture.Name);
		}

		public bool SetCulture(string culture)
		{
			return SetConfig(SiEConfigScope.Installation, SiEConfigSection.Root, CultureKey, culture);
		}

		/// <summary>
		/// Without the cache the file is read again.
		/// </summary>
		public bool GetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool defaultValue, bool useCache = true)
		{
			return GetConfig(scope, GetPath(section, null, false), key, defaultValue, useCache);
		}

		public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool value)
		{
			SetConfig(scope, section, key, value);
		}

		public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int defaultValue, bool useCache = true)
		{
			return GetConfigInt(scope, section, string.Empty, key, defaultValue, useCache);
		}

		public int GetConfigInt(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, int defaultValue, bool useCache = true, bool isVersionSpecific = false)
		{
			return GetConfig(scope, GetPath(section, subPath, isVersionSpecific), key, defaultValue, useCache);
		}

		public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string key, int value)
		{
			SetConfigInt(scope, section, string.Empty, key, value);
		}

		public void SetConfigInt(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, int value, bool isVersionSpecific = false)
		{
			SetConfig(scope, GetPath(section, subPath, isVersionSpecific), key, value);
		}

		public string GetConfigString(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, string defaultValue, bool useCache = true, bool isVersionSpecific = false)
		{
			return GetConfig(scope, GetPath(section, subPath, isVersionSpecific), key, defaultValue, useCache);
		}

		public void SetConfigString(SiEConfigScope scope, SiEConfigSection section, string subPath, string key, string value, bool isVersionSpecific = false)
		{
			SetConfig(scope, GetPath(section, subPath, isVersionSpecific), key, value);
		}

		/// <summary>
		/// True when the section holds a value besides the named ones; the objects of its sub paths
		/// count only with hasSubKeys.
		/// </summary>
		public bool HasRegistryKeyAnySetValues(SiEConfigScope scope, SiEConfigSection section, bool hasSubKeys, string[] names)
		{
			JObject values = GetConfiguration(scope)[NameOf(section)] as JObject;
			return values != null && values.Properties().Any(value => !names.Contains(value.Name) && (hasSubKeys || !(value.Value is JObject)));
		}

		/// <summary>
		/// Removes the section with all its values from the file of the scope.
		/// </summary>
		public void CleanConfigurationSection(SiEConfigScope scope, SiEConfigSection section)
		{
			Change(scope, configuration => configuration.Remove(NameOf(section)));
		}

		/// <summary>
		/// Writes every file read so far; false when one of them cannot be written.
		/// </summary>
		public bool WriteJsonConfigurations()
		{
			bool written = true;
			foreach (SiEConfigScope scope in configurations.Keys.ToList())
			{
				written &= Change(scope, configuration => { });
			}
			return written;
		}

		public string GetMiniDumpsDirectory()
		{
			return MiniDumpsDirectory;
		}

		/// <summary>
		/// The conformity of the product, for example "MDR", from the settings of the product in
		/// the configuration file of its executable; empty when that holds none.
		/// </summary>
		public string GetConformity()
		{
			return GetProductSetting(ConformityKey);
		}

		/// <summary>
		/// The release state of the product, for example "Release", "Beta" or "RC", from the same
		/// settings as the conformity; empty when they hold none.
		/// </summary>
		public string ReleaseState
		{
			get { return GetProductSetting(ReleaseStateKey); }
		}

		private string GetProductSetting(string key)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(ExecutablePath + ".config");
				XmlNode node = doc.SelectSingleNode("/configuration/applicationSettings/" + Product + ".Properties.Settings/setting[@name='" + key + "']/value");
				return node == null ? string.Empty : node.InnerText;
			}
			catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Drops the files read so far. Every value is written when it is set, so nothing is lost
		/// and the next read takes the files as they are on disk.
		/// </summary>
		public void Deinitialize()
		{
			configurations.Clear();
		}

		private string GetFilePath(SiEConfigScope scope)
		{
			return Path.Combine(SiCJsonConfigHelper.Instance.ConfigurationFilePath, GetMajorMinorVersion(), NameOf(scope) + ".json");
		}

		private string GetMajorMinorVersion()
		{
			return Version.Substring(0, Version.LastIndexOf('.'));
		}

		/// <summary>
		/// The declared name that comes first for the value: a scope or section is kept under that
		/// name whichever of its spellings is used.
		/// </summary>
		private static string NameOf(Enum value)
		{
			return value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).First(field => field.GetValue(null).Equals(value)).Name;
		}

		/// <summary>
		/// The objects from the file down to the value: the section, the version when the value is
		/// version specific and version specific settings are used, and the parts of the sub path.
		/// </summary>
		private List<string> GetPath(SiEConfigSection section, string subPath, bool isVersionSpecific)
		{
			List<string> path = new List<string> { NameOf(section) };
			if (isVersionSpecific && UseVersionSpecificSettings)
			{
				path.Add(GetMajorMinorVersion());
			}
			if (!string.IsNullOrEmpty(subPath))
			{
				path.Add(subPath);
			}
			return path;
		}

		private JObject GetConfiguration(SiEConfigScope scope)
		{
			JObject configuration;
			if (!configurations.TryGetValue(scope, out configuration))
			{
				configuration = SiCJsonConfigHelper.Instance.Read(GetFilePath(scope));
				configurations[scope] = configuration;
			}
			return configuration;
		}

		private T GetConfig<T>(SiEConfigScope scope, SiEConfigSection section, string key, T defaultValue)
		{
			return GetConfig(scope, GetPath(section, null, false), key, defaultValue, true);
		}

		/// <summary>
		/// Without the cache the file is read again.
		/// </summary>
		private T GetConfig<T>(SiEConfigScope scope, List<string> path, string key, T defaultValue, bool useCache)
		{
			if (!useCache)
			{
				configurations.Remove(scope);
			}
			JToken value = path.Aggregate((JToken)GetConfiguration(scope), (token, name) => token?[name])?[key];
			return value == null ? defaultValue : value.ToObject<T>();
		}

		private bool SetConfig(SiEConfigScope scope, SiEConfigSection section, string key, JToken value)
		{
			return SetConfig(scope, GetPath(section, null, false), key, value);
		}

		/// <summary>
		/// Writes the file with the new value at once. The cache takes the value only when the file
		/// was written, so a failed write changes neither.
		/// </summary>
		private bool SetConfig(SiEConfigScope scope, List<string> path, string key, JToken value)
		{
			return Change(scope, configuration =>
			{
				JObject values = configuration;
				foreach (string name in path)
				{
					if (!(values[name] is JObject))
					{
						values[name] = new JObject();
					}
					values = (JObject)values[name];
				}
				values[key] = value;
			});
		}

		/// <summary>
		/// Changes a copy of the configuration of the scope and writes it; the cache takes the copy
		/// only when the file was written.
		/// </summary>
		private bool Change(SiEConfigScope scope, Action<JObject> change)
		{
			JObject configuration = (JObject)GetConfiguration(scope).DeepClone();
			change(configuration);
			try
			{
				SiCJsonConfigHelper.Instance.Write(GetFilePath(scope), configuration);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				return false;
			}
			configurations[scope] = configuration;
			return true;
		}
	}
}
