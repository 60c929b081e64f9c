using System;
using System.Configuration;
using System.Windows;
using System.Windows.Media;
using FenraNo.Manager;
using Microsoft.Win32;

namespace SiConfiguration
{
	/// <summary>
	/// The application of the launcher. It shows the first-start dialog until the licence
	/// agreement is accepted and raises StartApp when the dialog is done.
	/// </summary>
	public class SiCLauncherApp : Application
	{
		/// <summary>
		/// Raised when the configuration is done; the handler decides whether the program starts.
		/// </summary>
		public event EventHandler StartApp;

		/// <summary>
		/// The icon of the first-start dialog.
		/// </summary>
		public ImageSource Icon { get; set; }

		public SiCLauncherApp()
		{
			// The launcher ends when the started program exits, not when the dialog closes.
			ShutdownMode = ShutdownMode.OnExplicitShutdown;
		}

		/// <summary>
		/// Windows 10 and later write their major version number to the registry. The OS version
		/// of the framework reports 6.2 there for a program without a manifest.
		/// </summary>
		public static bool IsWindows10()
		{
			return Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CurrentMajorVersionNumber", null) is int major && major >= 10;
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			SiCConfigurationManagerBase.Instance.IsCerecOrtho = ReadSetting("IsCerecOrtho");
			SiCConfigurationManagerBase.Instance.IsBeta = ReadSetting("IsBeta");
			// The dialog is shown until its licence agreement is accepted, on the first start.
			if (SiCConfigurationManagerBase.Instance.GetLicenseAgreementAccepted())
			{
				StartApp?.Invoke(this, EventArgs.Empty);
				return;
			}
			SiCLanguageManager.AddResourceDictionary("SiConfiguration", "SiCFirstStartStrings");
			SiCFirstStartDialogWindow dialog = new SiCFirstStartDialogWindow();
			dialog.Icon = Icon;
			dialog.Closed += (sender, args) => StartApp?.Invoke(this, EventArgs.Empty);
			dialog.Show();
		}

		/// <summary>
		/// A flag of the appSettings in the configuration file of the launcher; false when missing.
		/// </summary>
		private static bool ReadSetting(string key)
		{
			bool value;
			return bool.TryParse(ConfigurationManager.AppSettings[key], out value) && value;
		}
	}
}
