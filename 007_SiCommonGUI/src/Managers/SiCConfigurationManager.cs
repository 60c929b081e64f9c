using System;
using SiCommonGUI.Configuration;
using SiCommonGUI.MessageHandler;
using SiConfiguration;
using FenraNo;
using FenraNo.Base;
using VelleVan.Consts;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Managers
{
	/// <summary>
	/// Application Configuration Manager used to access files, paths, and registry keys.
	/// </summary>
	public partial class SiCConfigurationManager
	{
		#region Singleton

		public static SiCConfigurationManager Instance
		{
			get
			{
				// Lazily built on first access. The order below matters: Configuration must be
				// assigned before its RegistryManagementConfiguration is read, and the base
				// manager gets its path, product and version settings before the region is read
				// and applied at the end.
				if (instance == null)
				{
					// The instance is assigned before the remaining setup so that
					// InitMessageQueue, which goes through Instance, finds it non-null and does
					// not enter this block again.
					instance = new SiCConfigurationManager();
					instance.Configuration = SiCConfigurationFactory.GetProductConfiguration();
					SiCConfigurationManagerBase.Instance.ExecutablePath = System.Windows.Forms.Application.ExecutablePath;
					SiCConfigurationManagerBase.Instance.IsDevVersion = false;
					// The settings block of the product; a product value has several names.
					SiCConfigurationManagerBase.Instance.Product = instance.TranslateProductTypeToString(SiCApplicationInformationManager.Instance.Product);
					// RegistryManagementConfiguration is read directly, so the factory's
					// configuration and this member must be non-null here.
					SiCConfigurationManagerBase.Instance.UseVersionSpecificSettings = instance.Configuration.RegistryManagementConfiguration.UseVersionSpecificRegistrySettings;
					// Until the product info has a version, the base manager keeps its own (the entry
					// assembly's), under which its files are kept.
					SiCConfigurationManagerBase.Instance.Version = SiCApplicationInformationManager.Instance.ProductInfo?.sVersion ?? SiCConfigurationManagerBase.Instance.Version;
					SiCConfigurationManagerBase.Instance.IsBeta = SiCApplicationInformationManager.Instance.IsBeta;
					SiCConfigurationManagerBase.Instance.IsRC = SiCApplicationInformationManager.Instance.IsRC;
					SiCConfigurationManagerBase.Instance.IsMDR = SiCApplicationInformationManager.Instance.IsMDR;
					InitMessageQueue();

					// Check if a region setting is in the configuration
					// and apply it to the APPGATE and re-init the ProductInfo
					int iRegionId;
					// A missing or non-numeric stored region leaves the region as it is. A stored
					// "7" applies region 7 again to the base manager and the application
					// information.
					bool bSuccess = Int32.TryParse(instance.GetRegion(), out iRegionId);
					if (bSuccess)
					{
						instance.SetRegion(iRegionId);
					}
				}
				return instance;
			}
		}

		#endregion

		#region Events Setup

		/// <summary>
		/// Runs once, from the Instance getter. Messages raised through the static event reach
		/// OnMessageQueue_ProcessCommand only through this queue.
		/// </summary>
		private static void InitMessageQueue()
		{
			Instance.messageQueueMsgData = new SiCCommandQueue<SiSSetValueMsgData>();
			Instance.messageQueueMsgData.ProcessCommand += Instance.OnMessageQueue_ProcessCommand;

			MessageDelegatesHandler.InterfaceSetValueMsgData += Instance.MessageDelegatesHandler_InterfaceSetValueMsgData;
		}

		#endregion

		#region Configuration Property

		/// <summary>
		/// Returns the current product configuration.
		/// </summary>
		public SiIConfiguration Configuration
		{
			get
			{
				return _configuration;
			}
			set
			{
				// A second non-null assignment throws. Assigning null while still unset leaves the
				// property settable.
				if (_configuration != null)
					throw new InvalidOperationException("The Configuration-Property may only be set once!");
				_configuration = value;
			}
		}
		#endregion

		/// <summary>
		/// Eventhandler for "busy-wait" SetValueMsgData-message
		/// Transforms the event into thread safe processing of msg data
		/// </summary>
		private void MessageDelegatesHandler_InterfaceSetValueMsgData(object sender, SetValueMsgDataEventArgs e)
		{
			// Hands the data to the queue instead of handling it on the thread that raised the
			// event.
			OnMessageArrived(e.Data);
		}

		#region SetValueMsgData Handling

		/// <summary>
		/// Enques the message data in a queue to be processed thread safe
		/// </summary>
		/// <param name="data"></param>
		public void OnMessageArrived(SiSSetValueMsgData data)
		{
			// The queue exists only after InitMessageQueue, which the Instance getter runs.
			// Entries are handled by OnMessageQueue_ProcessCommand when the queue raises
			// ProcessCommand.
			messageQueueMsgData.Enqueue(data);
		}

		/// <summary>
		/// message queue process command where the configuration is executed accordingly
		/// </summary>
		protected void OnMessageQueue_ProcessCommand(object sender, SiCHandledEventArgs<SiSSetValueMsgData> args)
		{
			// Only GUIConfig messages are acted on. Any other data object has no effect.
			if (args.Data.eDataObject == EValueDataObject.GUIConfig)
			{
				//CleanConfigurationSection does not delete empty subkeys.
				CleanConfigurationSection(SiEConfigScope.System, SiEConfigSection.GUIConfig);

				// The section's values are cleaned first. The key itself is deleted only if a
				// value still remains under it afterwards, so a key left with no values stays in
				// place.
				var _key = SiEConfigSection.GUIConfig.ToString();
				if (SiCRegistryHelper.HasRegistryKeyAnyValue(SiCRegistryHelper.SiERegistryScope.System, _key, false))
				{
					SiCRegistryHelper.DeleteConfigKey(SiCRegistryHelper.SiERegistryScope.System, _key, false);
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Flag for InstantGUIDisplayFeedback: button presses are shown instantly
		/// (after a calculated delay) on the display window.
		/// </summary>
		private bool _isInstantGuiFeedbackEnabled = true;
		/// <summary>
		/// Held only in memory for this process. The setters of these timing properties store the
		/// field and write nothing to the registry.
		/// </summary>
		public bool IsInstantGuiFeedbackEnabled
		{
			get { return _isInstantGuiFeedbackEnabled; }
			set { _isInstantGuiFeedbackEnabled = value; }
		}

		/// <summary>
		/// Button highlighting delay. If user keeps button pressed this amount of time,
		/// button highlighting begins (on a Dispaly GUI).
		/// </summary>
		private TimeSpan _instantGuiFeedbackDelay = TimeSpan.FromMilliseconds(100);

		/// <summary>
		/// Delay until the button is deactivated / dis-highlighted.
		/// </summary>
		private TimeSpan _touchGuiHighlightDelay = TimeSpan.FromMilliseconds(300);

		/// <summary>
		/// Time span for InstantGUIFeedback before auto-reset occur.
		/// </summary>
		private TimeSpan _instantGuiFeedbackAutoResetDelay = TimeSpan.FromSeconds(5);
		#endregion

		#region GUI Configuration

		public bool WriteJsonConfigurations()
		{
			return SiCConfigurationManagerBase.Instance.WriteJsonConfigurations();
		}

		public string GetMiniDumpsDirectory()
		{
			return SiCConfigurationManagerBase.Instance.GetMiniDumpsDirectory();
		}

		public string GetConformity()
		{
			return SiCConfigurationManagerBase.Instance.GetConformity();
		}

		/// <summary>
		/// Reads the national region identifier to be used by the software from Registry.
		/// </summary>
		/// <returns>region value</returns>
		public string GetRegion()
		{
			// Returned as text. The Instance getter parses it with Int32.TryParse and ignores it
			// when parsing fails.
			return SiCConfigurationManagerBase.Instance.GetRegion();
		}

		#endregion

		#region Generic Bool Config

		public bool GetConfigBool(SiConfiguration.SiEConfigScope scope,
							  SiConfiguration.SiEConfigSection section,
							  string key,
							  bool defaultValue,
							  bool useCache = true)
		{
			return SiCConfigurationManagerBase.Instance.GetConfigBool(scope, section, key, defaultValue, useCache);
		}

		public void SetConfigBool(SiConfiguration.SiEConfigScope scope,
							  SiConfiguration.SiEConfigSection section,
							  string key,
							  bool value)
		{
			SiCConfigurationManagerBase.Instance.SetConfigBool(scope, section, key, value);
		}

		public bool HasRegistryKeyAnySetValues(SiConfiguration.SiEConfigScope scope, SiConfiguration.SiEConfigSection section, bool hasSubKeys, string[] names)
		{
			return SiCConfigurationManagerBase.Instance.HasRegistryKeyAnySetValues(scope, section, hasSubKeys, names);
		}


        #endregion

        #region Generic Int Config

		public int GetConfigInt(SiConfiguration.SiEConfigScope scope,
								SiConfiguration.SiEConfigSection section,
								string subPath,
								string key,
								int defaultValue,
								bool useCache = true,
								bool isVersionSpecific = false)
		{
			return SiCConfigurationManagerBase.Instance.GetConfigInt(scope, section, subPath, key, defaultValue, useCache, isVersionSpecific);
		}

		public void SetConfigInt(SiConfiguration.SiEConfigScope scope,
								 SiConfiguration.SiEConfigSection section,
								 string subPath,
								 string key,
								 int value,
								 bool isVersionSpecific = false)
		{
			SiCConfigurationManagerBase.Instance.SetConfigInt(scope, section, subPath, key, value, isVersionSpecific);
		}

		#endregion

		#region Generic String Config

		public string GetConfigString(SiConfiguration.SiEConfigScope scope,
								SiConfiguration.SiEConfigSection section,
								string subPath,
								string key,
								string defaultValue,
								bool useCache = true,
								bool isVersionSpecific = false)
		{
			return SiCConfigurationManagerBase.Instance.GetConfigString(scope, section, subPath, key, defaultValue, useCache, isVersionSpecific);
		}

		public void SetConfigString(SiConfiguration.SiEConfigScope scope,
								 SiConfiguration.SiEConfigSection section,
								 string subPath,
								 string key,
								 string value,
								 bool isVersionSpecific = false)
		{
			SiCConfigurationManagerBase.Instance.SetConfigString(scope, section, subPath, key, value, isVersionSpecific);
		}

		public void CleanConfigurationSection(SiConfiguration.SiEConfigScope scope, SiConfiguration.SiEConfigSection section)
		{
			SiCConfigurationManagerBase.Instance.CleanConfigurationSection(scope, section);
		}


		#endregion
	}
}
