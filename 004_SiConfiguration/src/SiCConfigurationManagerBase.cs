using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace SiConfiguration
{
	/// <summary>
	/// Keeps the configuration of the application: one JSON file per scope, in the folder of the
	/// version under SiCJsonConfigHelper.ConfigurationFilePath, with one object per section.
	/// </summary>
	public class SiCConfigurationManagerBase
	{
		private const string LicenseAgreementAcceptedKey = "LicenseAgreementAccepted";
		private const string RegionKey = "Region";
		private const string CultureKey = "Culture";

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
			if (!useCache)
			{
				configurations.Remove(scope);
			}
			return GetConfig(scope, section, key, defaultValue);
		}

		public void SetConfigBool(SiEConfigScope scope, SiEConfigSection section, string key, bool value)
		{
			SetConfig(scope, section, key, value);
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
			return Path.Combine(SiCJsonConfigHelper.Instance.ConfigurationFilePath, Version.Substring(0, Version.LastIndexOf('.')), scope + ".json");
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
			JToken value = GetConfiguration(scope)[section.ToString()]?[key];
			return value == null ? defaultValue : value.ToObject<T>();
		}

		/// <summary>
		/// Writes the file with the new value at once. The cache takes the value only when the file
		/// was written, so a failed write changes neither.
		/// </summary>
		private bool SetConfig(SiEConfigScope scope, SiEConfigSection section, string key, JToken value)
		{
			JObject configuration = (JObject)GetConfiguration(scope).DeepClone();
			JObject sectionValues = configuration[section.ToString()] as JObject;
			if (sectionValues == null)
			{
				sectionValues = new JObject();
				configuration[section.ToString()] = sectionValues;
			}
			sectionValues[key] = value;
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
