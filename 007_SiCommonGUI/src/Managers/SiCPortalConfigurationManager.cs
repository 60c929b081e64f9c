/*
 * Reads and writes portal settings through the shared base configuration manager, always under the
 * Portal section. Each method first maps the portal scope to a registry scope and then passes the
 * call on. The single instance is created lazily on first access.
 */
using SiCommonPortalInterface;
using SiConfiguration;

namespace SiCommonGUI.Managers
{
	internal class SiCPortalConfigurationManager
	{
		#region Singleton

		private static SiCPortalConfigurationManager instance;

		public static SiCPortalConfigurationManager Instance
		{
			get
			{
				InitInstance();
				return instance;
			}
		}

		/// <summary>
		/// Creates the instance only when none exists yet, so repeated calls keep the first object.
		/// Instance calls this on every access, and it can also be called directly to create the
		/// instance early.
		/// </summary>
		internal static void InitInstance()
		{
			if (instance == null)
			{
				instance = new SiCPortalConfigurationManager();
			}
		}

		#endregion

		/// <summary>
		/// Every getter and setter below passes this section, so portal keys stay apart from other
		/// sections under the same scope.
		/// </summary>
		private SiEConfigSection sectionPortal = SiEConfigSection.Portal;

		#region Public Methods

		#region GetConfigInt

		public int GetConfigInt(SiEPortalConfigScope scope,
									string key,
									int defaultValue)
		{
			// The trailing true asks the base manager to use its cache for this read; the string
			// and bool getters do the same.
			return SiCConfigurationManagerBase.Instance.GetConfigInt(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, defaultValue, true);
		}

		#endregion
		#region SetConfigInt

		public void SetConfigInt(SiEPortalConfigScope scope,
							string key,
							int value)
		{
			SiCConfigurationManagerBase.Instance.SetConfigInt(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, value);
		}

		#endregion
		#region GetConfigString

		public string GetConfigString(SiEPortalConfigScope scope,
									string key,
									string defaultValue)
		{
			return SiCConfigurationManagerBase.Instance.GetConfigString(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, defaultValue, true);
		}

		#endregion
		#region SetConfigString

		public void SetConfigString(SiEPortalConfigScope scope,
							string key,
							string value)
		{
			SiCConfigurationManagerBase.Instance.SetConfigString(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, value);
		}

		#endregion
		#region GetConfigBool

		public bool GetConfigBool(SiEPortalConfigScope scope,
									string key,
									bool defaultValue)
		{
			return SiCConfigurationManagerBase.Instance.GetConfigBool(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, defaultValue, true);
		}

		#endregion
		#region SetConfigBool

		public void SetConfigBool(SiEPortalConfigScope scope,
							string key,
							bool value)
		{
			SiCConfigurationManagerBase.Instance.SetConfigBool(ConvertPortalConfigScopeToRegistryScope(scope), sectionPortal, key, value);
		}

		#endregion
		#endregion

		/// <summary>
		/// Local maps to the current-user hive and Global to the local-machine hive. Any other
		/// value, such as an integer cast to the enum, also falls back to the local-machine hive.
		/// </summary>
		private SiEConfigScope ConvertPortalConfigScopeToRegistryScope(SiEPortalConfigScope scope)
		{
			switch (scope)
			{
				case SiEPortalConfigScope.Local:
					return SiEConfigScope.HKEY_CURRENT_USER;
				case SiEPortalConfigScope.Global:
					return SiEConfigScope.HKEY_LOCAL_MACHINE;
				default:
					return SiEConfigScope.HKEY_LOCAL_MACHINE;
			}
		}
	}
}
