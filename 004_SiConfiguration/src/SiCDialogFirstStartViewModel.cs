/*
 * Holds the bindable state of the first-start dialog and stores the language and region choices in
 * the configuration as soon as they are made. Choosing a language stores its name and sets the
 * translation culture. It then rebuilds the region list in the stored culture and carries the
 * selected region over by its element. Choosing a region that is in the list marks it selected and
 * stores its numeric code. Region names are turned into elements and back through _shownCulture,
 * so the list, the selection and the lookup always use the same culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using FenraNo.Helpers;
using FenraNo.Manager;

namespace SiConfiguration
{
	/// <summary>
	/// The state of the first-start dialog: its step, the language and region, the licence
	/// agreement, the data folders, the participation and the disclaimer.
	/// </summary>
	public class SiCDialogFirstStartViewModel : DependencyObject
	{
		#region Dialog Properties

		/// <summary>
		/// Index of the step the dialog shows, 0 at the start.
		/// </summary>
		public static readonly DependencyProperty ActiveStepProperty = DependencyProperty.Register("ActiveStep", typeof(int), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(0));

		public int ActiveStep
		{
			get { return (int)GetValue(ActiveStepProperty); }
			set { SetValue(ActiveStepProperty, value); }
		}

		/// <summary>
		/// Starts unchecked; this class itself reads none of the three check flags.
		/// </summary>
		public static readonly DependencyProperty IsEulaCheckedProperty = DependencyProperty.Register("IsEulaChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

		public bool IsEulaChecked
		{
			get { return (bool)GetValue(IsEulaCheckedProperty); }
			set { SetValue(IsEulaCheckedProperty, value); }
		}

		public static readonly DependencyProperty IsParticipationCheckedProperty = DependencyProperty.Register("IsParticipationChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

		public bool IsParticipationChecked
		{
			get { return (bool)GetValue(IsParticipationCheckedProperty); }
			set { SetValue(IsParticipationCheckedProperty, value); }
		}

		public static readonly DependencyProperty IsDisclaimerCheckedProperty = DependencyProperty.Register("IsDisclaimerChecked", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

		public bool IsDisclaimerChecked
		{
			get { return (bool)GetValue(IsDisclaimerCheckedProperty); }
			set { SetValue(IsDisclaimerCheckedProperty, value); }
		}

		#endregion

		#region Language and Region

		/// <summary>
		/// The cultures of _languages, sorted by their native names. Only the constructor sets
		/// them, so only these six are offered, whatever the system supports.
		/// </summary>
		public List<CultureInfo> Languages { get; private set; }

		/// <summary>
		/// A chosen language is stored and applied at once; the region names follow it.
		/// </summary>
		public static readonly DependencyProperty SelectedLanguageProperty = DependencyProperty.Register("SelectedLanguage", typeof(CultureInfo), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null, OnSelectedLanguagePropertyChanged));

		/// <summary>
		/// The callback runs only when the value really changes, so selecting the same culture
		/// again stores nothing. A null culture leaves the stored culture, the language manager and
		/// the regions as they are.
		/// </summary>
		private static void OnSelectedLanguagePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			SiCDialogFirstStartViewModel vm = (SiCDialogFirstStartViewModel)sender;
			CultureInfo culture = (CultureInfo)e.NewValue;
			if (culture != null)
			{
				// Stored before ResetRegionList, which reads the shown culture back from the
				// configuration. If the file cannot be written, the cache keeps the old culture
				// and the names stay in it.
				SiCConfigurationManagerBase.Instance.SetCulture(culture.Name);
				SiCLanguageManager.CurrentCulture = culture;
				vm.ResetRegionList();
			}
		}

		public CultureInfo SelectedLanguage
		{
			get { return (CultureInfo)GetValue(SelectedLanguageProperty); }
			set { SetValue(SelectedLanguageProperty, value); }
		}

		public static readonly DependencyProperty RegionsProperty = DependencyProperty.Register("Regions", typeof(List<String>), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// The region names in the stored culture, which is the one WriteConfig looks them up in.
		/// </summary>
		public List<String> Regions
		{
			get { return (List<String>)GetValue(RegionsProperty); }
			set { SetValue(RegionsProperty, value); }
		}

		public static readonly DependencyProperty SelectedRegionProperty = DependencyProperty.Register("SelectedRegion", typeof(String), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null, OnSelectedRegionPropertyChanged));

		private static void OnSelectedRegionPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			SiCDialogFirstStartViewModel vm = (SiCDialogFirstStartViewModel)sender;
			// True only for a name in the current list, so null or a name the list does not hold
			// clears the flag.
			vm.IsRegionSelected = vm.Regions != null && vm.Regions.Contains(e.NewValue as String);
			// A picked region is stored at once, as in the first start of 007; WriteConfig stores
			// none for CEREC Ortho.
			if (vm.IsRegionSelected)
			{
				// The name is matched in _shownCulture, the culture Regions was built in, so First
				// finds the element the name came from. If two regions share a name, the first one
				// in the collection wins.
				SiCConfigurationManagerBase.Instance.SetRegion(SiCRegionCollection.List.First(r => GetRegionName(r, vm._shownCulture) == (String)e.NewValue).NumericCodeInt());
			}
		}

		public String SelectedRegion
		{
			get { return (String)GetValue(SelectedRegionProperty); }
			set { SetValue(SelectedRegionProperty, value); }
		}

		public static readonly DependencyProperty IsRegionSelectedProperty = DependencyProperty.Register("IsRegionSelected", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

		public bool IsRegionSelected
		{
			get { return (bool)GetValue(IsRegionSelectedProperty); }
			set { SetValue(IsRegionSelectedProperty, value); }
		}

		#endregion

		#region Folders

		public static readonly DependencyProperty PatientFolderProperty = DependencyProperty.Register("PatientFolder", typeof(String), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

		public String PatientFolder
		{
			get { return (String)GetValue(PatientFolderProperty); }
			set { SetValue(PatientFolderProperty, value); }
		}

		public static readonly DependencyProperty CamFolderProperty = DependencyProperty.Register("CamFolder", typeof(String), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

		public String CamFolder
		{
			get { return (String)GetValue(CamFolderProperty); }
			set { SetValue(CamFolderProperty, value); }
		}

		public static readonly DependencyProperty CamArchiveFolderProperty = DependencyProperty.Register("CamArchiveFolder", typeof(String), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

		public String CamArchiveFolder
		{
			get { return (String)GetValue(CamArchiveFolderProperty); }
			set { SetValue(CamArchiveFolderProperty, value); }
		}

		public static readonly DependencyProperty CommonDataFolderProperty = DependencyProperty.Register("CommonDataFolder", typeof(String), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

		public String CommonDataFolder
		{
			get { return (String)GetValue(CommonDataFolderProperty); }
			set { SetValue(CommonDataFolderProperty, value); }
		}

		/// <summary>
		/// All four folder rows start visible.
		/// </summary>
		public static readonly DependencyProperty PatientFolderVisibilityProperty = DependencyProperty.Register("PatientFolderVisibility", typeof(Visibility), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(Visibility.Visible));

		public Visibility PatientFolderVisibility
		{
			get { return (Visibility)GetValue(PatientFolderVisibilityProperty); }
			set { SetValue(PatientFolderVisibilityProperty, value); }
		}

		public static readonly DependencyProperty CamFolderVisibilityProperty = DependencyProperty.Register("CamFolderVisibility", typeof(Visibility), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(Visibility.Visible));

		public Visibility CamFolderVisibility
		{
			get { return (Visibility)GetValue(CamFolderVisibilityProperty); }
			set { SetValue(CamFolderVisibilityProperty, value); }
		}

		public static readonly DependencyProperty CamArchiveFolderVisibilityProperty = DependencyProperty.Register("CamArchiveFolderVisibility", typeof(Visibility), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(Visibility.Visible));

		public Visibility CamArchiveFolderVisibility
		{
			get { return (Visibility)GetValue(CamArchiveFolderVisibilityProperty); }
			set { SetValue(CamArchiveFolderVisibilityProperty, value); }
		}

		public static readonly DependencyProperty CommonDataFolderVisibilityProperty = DependencyProperty.Register("CommonDataFolderVisibility", typeof(Visibility), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(Visibility.Visible));

		public Visibility CommonDataFolderVisibility
		{
			get { return (Visibility)GetValue(CommonDataFolderVisibilityProperty); }
			set { SetValue(CommonDataFolderVisibilityProperty, value); }
		}

		#endregion

		/// <summary>
		/// The languages that the region collection has names for.
		/// </summary>
		private static readonly String[] _languages = { "de-DE", "en-GB", "en-US", "es-ES", "fr-FR", "it-IT" };

		/// <summary>
		/// The culture the region names are shown in.
		/// </summary>
		private String _shownCulture;

		public SiCDialogFirstStartViewModel()
		{
			Languages = _languages.Select(CultureInfo.GetCultureInfo).OrderBy(c => c.NativeName).ToList();
			// Starts with the stored culture; one that is not available leaves the language unset
			// and the region names in en-US, as WriteConfig looks them up.
			SelectedLanguage = Languages.FirstOrDefault(c => c.Name == SiCConfigurationManagerBase.Instance.GetCulture());
			// A matching culture runs the language callback, which stores it and builds the
			// regions. With null the property stays at its default, so no callback runs and the
			// list has to be built here.
			if (SelectedLanguage == null)
			{
				ResetRegionList();
			}
		}

		/// <summary>
		/// Shows the region names in the stored culture and keeps the selected region selected.
		/// </summary>
		private void ResetRegionList()
		{
			// Must run before _shownCulture changes, because the selected name is matched in the
			// culture the list was last shown in. On the first call Regions is still null, so no
			// region is carried over.
			SiCRegionElement selected = SiCRegionCollection.List.FirstOrDefault(r => Regions != null && GetRegionName(r, _shownCulture) == SelectedRegion);
			// This is the culture the language callback has just stored, or the user interface
			// culture when none is stored.
			_shownCulture = SiCConfigurationManagerBase.Instance.GetCulture();
			// Sorted alphabetically by name in that culture, so the order changes with the
			// language.
			Regions = SiCRegionCollection.List.Select(r => GetRegionName(r, _shownCulture)).OrderBy(s => s).ToList();
			// Set after Regions and _shownCulture, so the region callback finds the name in the
			// new list and looks it up in the new culture. A region that was selected stays
			// selected and is stored again whenever its name changes. If the name stays the same,
			// nothing changes and no callback runs.
			SelectedRegion = selected == null ? null : GetRegionName(selected, _shownCulture);
		}

		/// <summary>
		/// Maps a culture name to one of the element's name fields. en-US, null and any culture
		/// outside the five cases all get the en-US name; for example, "pt-BR" shows the en-US
		/// names.
		/// </summary>
		private static String GetRegionName(SiCRegionElement element, String culture)
		{
			switch (culture)
			{
				case "de-DE":
					return element.DeDEName;
				case "en-GB":
					return element.EnGBName;
				case "es-ES":
					return element.EsESName;
				case "fr-FR":
					return element.FrFRName;
				case "it-IT":
					return element.ItITName;
				default:
					return element.EnUSName;
			}
		}
	}
}
