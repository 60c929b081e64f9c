/*
 * Backs the first-start wizard dialog: dependency properties hold the wizard step, the three
 * confirmation flags, the language list and the localized region list. Choosing a language runs
 * the configuration language command. Choosing a region resolves its localized name back to a
 * region element and writes that element's numeric code to the configuration. The constructor
 * builds the language list from the available cultures and subscribes to culture changes, so the
 * region names are rebuilt in each new display language. Update applies incoming dialog data, and
 * FillResponseData writes the wizard state back into the response. A static flag shared by every
 * instance controls whether a stored region is reselected after a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using VelleVan;
using VelleVan.Consts;

using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.Data;


using FenraNo;
using FenraNo.Manager;
using FenraNo.Helpers;

using WPFLocalizeExtension.Engine;

namespace SiCommonGUI.Controls
{
    using System.ComponentModel;
    using System.Windows.Controls.Primitives;

    using ConfigLanguage = SiCommonGUI.Controls.SelectionList.Config;

    /// <summary>
    /// SiCFirstStartWizzard
    /// </summary>
    public class SiCDialogFirstStartViewModel : DependencyObject, SiIMessageDataContainer<VelleVan.Consts.SiSDialogInfo>
    {
        #region Dialog Properties

        /// <summary>
        /// aktiver Schritt im Dialog
        /// </summary>
        public static readonly DependencyProperty ActiveStepProperty = DependencyProperty.Register(
            "ActiveStep",
            typeof(int),
            typeof(SiCDialogFirstStartViewModel),
            new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Index of the current wizard step, 0 by default; Update sets it from m_iActiveStep and
        /// FillResponseData copies it back unchanged.
        /// </summary>
        public int ActiveStep
        {
            get
            {
                return (int)GetValue(ActiveStepProperty);
            }

            set
            {
                SetValue(ActiveStepProperty, value);
            }
        }

        /// <summary>
        /// Endbenutzer Lizenz bestätigt
        /// </summary>
        public static readonly DependencyProperty IsEulaCheckedProperty = DependencyProperty.Register(
            "IsEulaChecked",
            typeof(bool),
            typeof(SiCDialogFirstStartViewModel),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// When this is true at the time FillResponseData runs, that call also sends the start
        /// notification for the auto-update.
        /// </summary>
        public bool IsEulaChecked
        {
            get
            {
                return (bool)GetValue(IsEulaCheckedProperty);
            }

            set
            {
                SetValue(IsEulaCheckedProperty, value);
            }
        }

        /// <summary>
        /// Am CEREC-Connect-Center aktiv teilnehmen
        /// </summary>
        public static readonly DependencyProperty IsParticipationCheckedProperty = DependencyProperty.Register(
            "IsParticipationChecked",
            typeof(bool),
            typeof(SiCDialogFirstStartViewModel),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Copied to m_bParticipate in the response and read back from it in Update.
        /// </summary>
        public bool IsParticipationChecked
        {
            get
            {
                return (bool)GetValue(IsParticipationCheckedProperty);
            }

            set
            {
                SetValue(IsParticipationCheckedProperty, value);
            }
        }

        /// <summary>
        /// Haftungsausschluss bestätigt
        /// </summary>
        public static readonly DependencyProperty IsDisclaimerCheckedProperty = DependencyProperty.Register(
            "IsDisclaimerChecked",
            typeof(bool),
            typeof(SiCDialogFirstStartViewModel),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Copied to m_bAcceptDisclaimer in the response and read back from it in Update.
        /// </summary>
        public bool IsDisclaimerChecked
        {
            get
            {
                return (bool)GetValue(IsDisclaimerCheckedProperty);
            }

            set
            {
                SetValue(IsDisclaimerCheckedProperty, value);
            }
        }

        #endregion

        #region Language Settings

        /// <summary>
        /// Created empty in the constructor before SelectedLanguage is assigned, because the
        /// SelectedLanguage change callback calls Contains on this collection.
        /// </summary>
        public static readonly DependencyProperty LanguagesProperty = DependencyProperty.Register("Languages", typeof(ObservableCollection<SiCConfigLanguageInfoViewModel>), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

        #region Languages Property

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liste mit Sprachen")]
        public ObservableCollection<SiCConfigLanguageInfoViewModel> Languages
        {
            get
            {
                return (ObservableCollection<SiCConfigLanguageInfoViewModel>)GetValue(LanguagesProperty);
            }

            set
            {
                SetValue(LanguagesProperty, value);
            }
        }
        #endregion // Languages Property

        /// <summary>
        /// Gewählte Sprache
        /// </summary>
        public static readonly DependencyProperty SelectedLanguageProperty = DependencyProperty.Register("SelectedLanguage", typeof(SiCConfigLanguageInfoViewModel), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null, OnSelectedLanguagePropertyChanged));

        /// <summary>
        /// Applies a newly selected language only when that exact object is an entry of Languages,
        /// so a null or foreign value changes nothing. The language travels as the DataContext of a
        /// new ToggleButton passed as the command source. CanExecute is checked first, so Execute
        /// runs only when the command accepts that source.
        /// </summary>
        private static void OnSelectedLanguagePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SiCDialogFirstStartViewModel myControl = sender as SiCDialogFirstStartViewModel;
            if (myControl != null)
            {
                if (myControl.Languages.Contains(myControl.SelectedLanguage))
                {
                    ToggleButton source = new ToggleButton();
                    source.DataContext = myControl.SelectedLanguage;
                    if (ConfigLanguage.SiCConfigLanguageController.ConfigLanguageCommand.CanExecute(null, source))
                        ConfigLanguage.SiCConfigLanguageController.ConfigLanguageCommand.Execute(null, source);
                }
            }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gewählte Sprache")]
        public SiCConfigLanguageInfoViewModel SelectedLanguage
        {
            get
            {
                return (SiCConfigLanguageInfoViewModel)GetValue(SelectedLanguageProperty);
            }

            set
            {
                // SetCurrentValue changes the effective value without replacing a binding set on
                // this property, so assignments from this class keep any XAML binding intact.
                SetCurrentValue(SelectedLanguageProperty, value);
            }
        }
        #endregion

        #region Regions Settings

        /// <summary>
        /// Holds localized display names, not codes. ResetRegionList replaces the whole list,
        /// because a plain List raises no change notification when its items change; only a new
        /// instance is reported through the dependency property.
        /// </summary>
        public static readonly DependencyProperty RegionsProperty = DependencyProperty.Register("Regions", typeof(List<String>), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null));

        #region Regions Property

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liste mit Regionen")]
        public List<String> Regions
        {
            get
            {
                return (List<String>)GetValue(RegionsProperty);
            }

            set
            {
                SetValue(RegionsProperty, value);
            }
        }
        #endregion // Regions Property

        /// <summary>
        /// Gewählte Region
        /// </summary>
        public static readonly DependencyProperty SelectedRegionProperty = DependencyProperty.Register("SelectedRegion", typeof(String), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(null, OnSelectedRegionPropertyChanged));

        /// <summary>
        /// Example: with de-DE selected, a chosen name is matched against DeDEName; the first
        /// matching element's NumericCodeInt() goes to SetRegion and IsRegionSelected becomes true.
        /// A name that is not in Regions is ignored and leaves IsRegionSelected as it was. A name
        /// in Regions that matches no element sets IsRegionSelected to false.
        /// </summary>
        private static void OnSelectedRegionPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SiCDialogFirstStartViewModel myControl = sender as SiCDialogFirstStartViewModel;
            if (e.NewValue != null && myControl != null && myControl.Regions != null)
            {
                if (myControl.Regions.Contains(e.NewValue?.ToString()))
                {
                    // search for DePiCa Code
                    String regionName = e.NewValue.ToString();
                    SiCRegionElement DePiCaRegion = null;
                    // If SelectedLanguage is not an entry of Languages, no lookup runs,
                    // DePiCaRegion stays null and the region counts as not selected.
                    if (myControl.Languages.Contains(myControl.SelectedLanguage))
                    {
                        switch (myControl.SelectedLanguage.Language)
                        {
                            case "de-DE":
                                DePiCaRegion = SiCRegionCollection.List.FirstOrDefault(r => r.DeDEName == regionName);
                                break;
                            case "en-GB":
                                DePiCaRegion = SiCRegionCollection.List.FirstOrDefault(r => r.EnGBName == regionName);
                                break;
                            case "es-ES":
                                DePiCaRegion = SiCRegionCollection.List.FirstOrDefault(r => r.EsESName == regionName);
                                break;
                            case "fr-FR":
                                DePiCaRegion = SiCRegionCollection.List.FirstOrDefault(r => r.FrFRName == regionName);
                                break;
                            case "it-IT":
                                DePiCaRegion = SiCRegionCollection.List.FirstOrDefault(r => r.ItITName == regionName);
                                break;
                            // Every language other than the five listed, en-US included, compares
                            // against EnUSName. This mirrors getRegionName, so a name taken from
                            // Regions is found again in the same language.
                            default:
                                DePiCaRegion = SiCRegionCollection.List.FirstOrDefault(r => r.EnUSName == regionName);
                                break;
                        }
                    }

                    // if region was found, set it in config
                    if (DePiCaRegion != null)
                    {
                        // Assigning IsRegionSelected, true or false, also sets the static init
                        // flag that ResetRegionList checks before reselecting.
                        myControl.IsRegionSelected = true;
                        SiCConfigurationManager.Instance.SetRegion(DePiCaRegion.NumericCodeInt());
                    }
                    else
                    {
                        myControl.IsRegionSelected = false;
                    }
                }
            }
        }

        #region SelectedRegion Property

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gewählte Region")]
        public String SelectedRegion
        {
            get
            {
                return (String)GetValue(SelectedRegionProperty);
            }

            set
            {
                SetValue(SelectedRegionProperty, value);
            }
        }
        #endregion

        /// <summary>
        /// Im Dialog wurde eine Region ausgewählt
        /// </summary>
        public static readonly DependencyProperty IsRegionSelectedProperty = DependencyProperty.Register("IsRegionSelected", typeof(bool), typeof(SiCDialogFirstStartViewModel), new FrameworkPropertyMetadata(false));

        #region IsRegionSelected Property

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an ob eine Region ausgewählt wurde")]
        public bool IsRegionSelected
        {
            get
            {
                return (bool)GetValue(IsRegionSelectedProperty);
            }

            set
            {
                // The flag is static, so the first assignment on any instance enables reselection
                // in ResetRegionList for all instances. Nothing here resets it to false.
                _regionSelectedInitFlag = true;
                SetValue(IsRegionSelectedProperty, value);
            }
        }
        #endregion

        #region Statics

        /// <summary>
        /// Fallback for the initial selection when the current culture has no entry in Languages.
        /// </summary>
        private static readonly String _startLanguage = "en-US";

        /// <summary>
        /// Liste des Sprachen-Codes der Sprachen, die nicht einfach übersetzt werden
        /// sondern eine eigene Bezeichnung für Regionen haben (z.B. "North Rheni-Westphalia")
        /// </summary>
        private static readonly String[] _languagesWithOwnRegionNames = {
            "de-DE",
            "en-GB",
            "es-ES",
            "fr-FR",
            "it-IT",
        };

        /// <summary>
        /// Shared by all instances; false until IsRegionSelected is first assigned.
        /// </summary>
        private static Boolean _regionSelectedInitFlag = false;

        #endregion

        #endregion

        /// <summary>
        /// Language the Regions list was last built for; null until the first ResetRegionList call,
        /// which forces a build.
        /// </summary>
        private String _currentLanguage;


        /// <summary>
        /// Order matters here: Languages exists before SelectedLanguage is assigned, and that
        /// assignment runs the change callback, which executes the language command. Regions is
        /// then built for the selected language before the handler for later culture changes is
        /// attached.
        /// </summary>
        public SiCDialogFirstStartViewModel()
        {
            Languages = new ObservableCollection<SiCConfigLanguageInfoViewModel>();
            Regions = new List<string>();

            // add available languages
            IEnumerable<VelleVan.Consts.SiSConfigLanguageInfo> availableLanguages =
                from culture in SiCLanguageManager.AvailabileCultures.OrderBy(o => o.NativeName)
                select new VelleVan.Consts.SiSConfigLanguageInfo { m_sLanguage = culture.Name, m_sLanguageNativeName = culture.NativeName };
            foreach (VelleVan.Consts.SiSConfigLanguageInfo language in availableLanguages)
            {
                AddLanguageInfo(language);
            }
            // Prefers the entry whose code equals the current culture name, so the wizard opens in
            // the language already active.
            SiCConfigLanguageInfoViewModel selectedLanguage = Languages.Where(l => l.Language == SiCLanguageManager.CurrentCulture.Name).FirstOrDefault();

            // assign start language
            if (selectedLanguage == null)
                selectedLanguage = Languages.Where(l => l.Language == _startLanguage).FirstOrDefault();
            this.SelectedLanguage = selectedLanguage;

            // add regions list
            ResetRegionList(this.SelectedLanguage.Language);

            SiCLanguageManager.CultureChanged += OnCultureChanged;
        }

        /// <summary>
        /// Wraps the plain info in a view model through Update(language, true) and appends it.
        /// Entries added later through Update therefore sit after the name-sorted entries from the
        /// constructor.
        /// </summary>
        private void AddLanguageInfo(SiSConfigLanguageInfo language)
        {
            SiCConfigLanguageInfoViewModel languageInfo = new SiCConfigLanguageInfoViewModel();
            languageInfo.Update(language, true);

            this.Languages.Add(languageInfo);
        }

        /// <summary>
        /// Rebuilds the region names whenever the culture changes, whatever its source;
        /// ResetRegionList decides whether a rebuild is needed.
        /// </summary>
        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            ResetRegionList(e.NewCultureInfo.Name);
        }

        /// <summary>
        /// Maps a language code to one of the element's name fields, with EnUSName for any other
        /// code. It must match the switch in OnSelectedRegionPropertyChanged, or the selected names
        /// would no longer resolve.
        /// </summary>
        private String getRegionName(SiCRegionElement element, String languageId)
        {
            String regionDisplayName;

            switch (languageId)
            {
                case "de-DE":
                    regionDisplayName = element.DeDEName;
                    break;
                case "en-GB":
                    regionDisplayName = element.EnGBName;
                    break;
                case "es-ES":
                    regionDisplayName = element.EsESName;
                    break;
                case "fr-FR":
                    regionDisplayName = element.FrFRName;
                    break;
                case "it-IT":
                    regionDisplayName = element.ItITName;
                    break;
                default:
                    regionDisplayName = element.EnUSName;
                    break;
            }
            return regionDisplayName;
        }

        /// <summary>
        /// Rebuilds Regions when either language is null, or when the language changes and the old
        /// or new one has its own region names. Example: en-US to en-AU keeps the list, since both
        /// use EnUSName; en-US to de-DE rebuilds it, and so does de-DE to en-US. The same language
        /// again never rebuilds.
        /// </summary>
        private void ResetRegionList(String newLanguageId)
        {
            // store previously selected region and reselect it after updating regions 
            SiCRegionElement previouslySelectedRegion = SiCRegionCollection.List.FirstOrDefault(r => r.NumericCodeInt() == SiCApplicationInformationManager.Instance.RegionCountryID);
            String selectedRegion = null;
            bool restoreSelectedRegion = false;

            if (newLanguageId == null || _currentLanguage == null
                || (newLanguageId != _currentLanguage && (_languagesWithOwnRegionNames.Contains(_currentLanguage) || _languagesWithOwnRegionNames.Contains(newLanguageId))))
            {
                restoreSelectedRegion = true;

                List<String> regionList = new List<String>();
                // The display name is taken in the new language so that it matches an entry of the
                // rebuilt list. A stored ID with no match in the collection leaves it null, so
                // nothing is reselected.
                selectedRegion = previouslySelectedRegion != null ? getRegionName(previouslySelectedRegion, newLanguageId) : null;

                foreach (SiCRegionElement element in SiCRegionCollection.List)
                {
                    // The element named "Default" in EnUSName is left out of the selectable list.
                    if (element.EnUSName != "Default")
                    {
                        String regionDisplayName = getRegionName(element, newLanguageId);

                        regionList.Add(regionDisplayName);
                    }
                }

                // The names are sorted in default string order, so the order follows the localized
                // names and can differ between languages.
                this.Regions = regionList.OrderBy(s => s).ToList();
            }
            // Updated even when no rebuild happened, so the next comparison starts from the
            // language now shown.
            _currentLanguage = newLanguageId;

            if (restoreSelectedRegion && selectedRegion != null)
            {
                // Reselection waits until IsRegionSelected has been assigned once. Setting
                // SelectedRegion runs the region callback again, which resolves the name and
                // stores the same numeric code. If the name equals the current value, no callback
                // runs.
                if (_regionSelectedInitFlag)
                {
                    this.SelectedRegion = selectedRegion;
                }
            }
        }

        /// <summary>
        /// Replaces m_firstStartInfo on the caller's struct with a new object marked Edit. The
        /// region is read from the application information manager, so the response carries the
        /// last stored region ID, not the SelectedRegion text.
        /// </summary>
        public void FillResponseData(ref VelleVan.Consts.SiSDialogInfo responseData)
        {
            // firstStartInfo
            responseData.m_firstStartInfo = new VelleVan.Consts.SiSDialogFirstStartInfo();
            ((VelleVan.Consts.SiSItemInfoBase)responseData.m_firstStartInfo).eMsgAction = VelleVan.Consts.SiEMessageAction.Edit;
            responseData.m_firstStartInfo.m_bAcceptEula = this.IsEulaChecked;
            responseData.m_firstStartInfo.m_bParticipate = this.IsParticipationChecked;
            responseData.m_firstStartInfo.m_bAcceptDisclaimer = this.IsDisclaimerChecked;
            responseData.m_firstStartInfo.m_iActiveStep = this.ActiveStep;

            // Region
            responseData.m_firstStartInfo.m_iRegion = SiCApplicationInformationManager.Instance.RegionCountryID;

            // if EULA is confirmed, start AutoUpdate-process if necessary
            if (this.IsEulaChecked == true)
            {
                // A new controller is created on each call, so every FillResponseData with the
                // EULA checked sends another start notification.
                SiConnectCenterNotificationController siConnectCenterNotificationController = new SiConnectCenterNotificationController();
                siConnectCenterNotificationController.SendStartNotificationForAutoUpdate();
            }
        }

        /// <summary>
        /// Applies the incoming state. A null m_firstStartInfo leaves the wizard as it is.
        /// </summary>
        public void Update(VelleVan.Consts.SiSDialogInfo data)
        {
            // update changed items (add, edit, delete)
            if (data.m_firstStartInfo != null)
            {
                // The four scalar fields are applied on every call that carries m_firstStartInfo,
                // before any change to the language list.
                this.ActiveStep = data.m_firstStartInfo.m_iActiveStep;
                this.IsParticipationChecked = data.m_firstStartInfo.m_bParticipate;
                this.IsEulaChecked = data.m_firstStartInfo.m_bAcceptEula;
                this.IsDisclaimerChecked = data.m_firstStartInfo.m_bAcceptDisclaimer;

                if (data.m_firstStartInfo.m_aLanguageList != null)
                {
                    foreach (VelleVan.Consts.SiSConfigLanguageInfo language in data.m_firstStartInfo.m_aLanguageList)
                    {
                        // Entries match by language code. Add applies only when the code is
                        // missing, and Edit or Delete only when it is present; every other
                        // combination is ignored, so a duplicate Add changes nothing.
                        SiCConfigLanguageInfoViewModel foundInfo = Languages.FirstOrDefault(l => l.Language == language.m_sLanguage);
                        if (foundInfo == null)
                        {
                            if (language.eMsgAction == VelleVan.Consts.SiEMessageAction.Add)
                            {
                                AddLanguageInfo(language);
                            }
                        }
                        else
                        {
                            if (language.eMsgAction == VelleVan.Consts.SiEMessageAction.Edit)
                            {
                                foundInfo.Update(language, true);
                            }
                            else if (language.eMsgAction == VelleVan.Consts.SiEMessageAction.Delete)
                            {
                                Languages.Remove(foundInfo);
                            }
                        }
                    }
                }

                // After the list changes, the entry for the current culture is reselected. If none
                // exists, SelectedLanguage keeps its previous value, and assigning the same object
                // again triggers no callback.
                SiCConfigLanguageInfoViewModel selectedLanguage = Languages.Where(l => l.Language == SiCLanguageManager.CurrentCulture.Name).FirstOrDefault();
                if (selectedLanguage != null)
                    this.SelectedLanguage = selectedLanguage;
            }
        }
    }
}
