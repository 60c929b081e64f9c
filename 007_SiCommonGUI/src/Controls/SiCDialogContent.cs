/*
 * Displays the content of a dialog and configures it from server-sent SiSDialogInfo. Update is the
 * main entry. When the dialog type changes, it replaces the DataContext with a view model for that
 * type. It then picks a style named after the type and copies remember-answer, subheader, image,
 * size and extra parameters before passing the info on to the view model. The view model's command
 * bindings follow the control's lifetime: they are registered on Loaded and removed on Unloaded or
 * when the view model is swapped. The template's toggle button drives the parent modal window's
 * extra-info visibility, starting from a per-user setting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;

using VelleVan.Consts;
using System.Collections.Generic;
using FenraNo.CustomControls;
using FenraNo.Commands;
using System.ComponentModel.Design;
using SiCommonGUI.Managers;
using System.Windows.Data;
using FenraNo.Converter;
using SiCommonGUI.ViewModel;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Control mit dem Darstellungsinhalt eines Dialoges.
    /// </summary>
    public class SiCDialogContent : Control
    {
        #region Attribute

        /// <summary>
        /// Optional; when null, both the toggle command and the template binding for the extra-info
        /// area do nothing.
        /// </summary>
        private SiCModalWindow _parentWindow;
        private SiCRelayCommand _toggleExtraInfoCommand;
        #endregion // Attribute

        #region ctor, dctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="ID">Klartext-ID</param>
        /// <param name="parentWindow">Übergeordnetes Modalfenster</param>
        public SiCDialogContent(string ID, SiCModalWindow parentWindow = null)
        {
            // ID can only be written here, through the private read-only key.
            this.ID = ID;
            _parentWindow = parentWindow;
            // Each instance gets its own dictionary because the property metadata has no default;
            // without it the property would be null and Update would fail on the first extra
            // parameter.
            OptionalParameters = new Dictionary<string, string>();

            // Command bindings of the view model are tied to whether the control is in the visual
            // tree, see OnLoaded and OnUnloaded.
            this.Loaded += OnLoaded;            
            this.Unloaded += OnUnloaded;
        }
        #endregion // ctor, dctor

        #region public-Properties

        /// <summary>
        /// Klartext-ID
        /// </summary>
        public string ID
        {
            get { return (string)GetValue(IDProperty); }
            private set { SetValue(IDPropertyKey, value); }
        }

        /// <summary>
        /// Flag, ob die Antwort gespeichert werden soll
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Button-Click soll in der Registry gespeichert werden")]
        public bool RememberAnswer
        {
            get { return (bool)GetValue(RememberAnswerProperty); }
            set { SetValue(RememberAnswerProperty, value); }
        }

        /// <summary>
        /// Art des Dialoges
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Art des Dialogs")]
        public SiEDialogType DialogType
        {
            get { return (SiEDialogType)GetValue(DialogTypeProperty); }
            set { SetValue(DialogTypeProperty, value); }
        }

        /// <summary>
        /// Style-Key
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Style-Key für Dialog")]
        public ComponentResourceKey StyleKey
        {
            // Built anew on every read from the enum name, so the style lookup in Update depends
            // on DialogType being set first.
            get { return new ComponentResourceKey(typeof(SiCDialogContent), DialogType.ToString()); }
        }

        /// <summary>
        /// Titel oben rechts
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Titel über dem Dialog-Inhalt (nur benötigt, falls dieser vom Standard abweicht)")]
        public string SubHeader
        {
            get { return (string)GetValue(SubHeaderProperty); }
            set 
            { 
                SetValue(SubHeaderProperty, value);
                // Only writes through this wrapper clear the flag; WPF bindings and styles that
                // set SubHeaderProperty directly leave it unchanged.
                HasSubHeaderChanged = false;
            }
        }

        /// <summary>
        /// Bild-Ressource, das im Titel angezeigt wird (außer es ist Klartext definiert).
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ressource für das Bild (nur benötigt, falls dieser vom Standard abweicht)")]
        public ImageSource ImageResource
        {
            get { return (ImageSource)GetValue(ImageResourceProperty); }
            set { SetValue(ImageResourceProperty, value); }
        }

        /// <summary>
        /// Optionale Parameter
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liste mit optionalen Parametern")]
        public Dictionary<string, string> OptionalParameters
        {
            get { return (Dictionary<string, string>)GetValue(OptionalParametersProperty); }
            set { SetValue(OptionalParametersProperty, value); }
        }

        /// <summary>
        /// Flag, ob der Subheader neu gesetzt wurde
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob ein neuer SubHeader Text vom Kern geschickt wurde.")]
        public bool HasSubHeaderChanged
        {
            get { return (bool)GetValue(HasSubHeaderChangedProperty); }
            set { SetValue( HasSubHeaderChangedProperty, value ); }
        }

        /// <summary>
        /// Command zum An-/Ausblenden des ExtraInfo-Bereichs
        /// </summary>
        public SiCRelayCommand ToggleExtraInfoCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_toggleExtraInfoCommand == null)
                {
                    _toggleExtraInfoCommand = new SiCRelayCommand((obj) => DoToggleExtraInfoCommand(obj));
                }
                return _toggleExtraInfoCommand;
            }
        }
        #endregion // public-Properties

        #region public-Methoden

        /// <summary>
        /// Expects the toggle button as command parameter; checked maps to Visible and unchecked to
        /// Collapsed on the parent window.
        /// </summary>
        private void DoToggleExtraInfoCommand(object obj)
        {
            var toggleButton = obj as SiCToggleButton;
            if (toggleButton != null && _parentWindow != null)
                _parentWindow.AdditionalInfoGridVisibility = toggleButton.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Methode zum Setzen aller Properties nach den Wünschen des Servers. 
        /// </summary>
        /// <param name="info">Dialog-Informationen vom Server</param>
        public virtual void Update(SiSDialogInfo info)
        {
            // Falls der Typ hier anders gesetzt worden ist soll die ViewModel-Klasse im DataContext neu erstellt werden
            if (info.m_eDialogType != DialogType)
            {
                // Registrations only exist while loaded, since OnLoaded made them; if the control
                // is not loaded there is nothing to remove.
                var oldViewModel = DataContext as SiICommandViewModel;
                if (IsLoaded && oldViewModel != null)
                {
                    oldViewModel.UnregisterCommandBindings(this);
                }
                // Types without a case get no view model, so command registration and the final
                // forwarding of the info are skipped for them.
                switch (info.m_eDialogType)
                {
                    case SiEDialogType.eSiConfigurablePreExportDialog:
                    {
                        DataContext = new SiCDialogPreExportViewModel();
                        break;
                    }
                    case SiEDialogType.eSiTextInputDialog:
                    {
                        DataContext = new SiCDialogTextInputViewModel();
                        break;
                    }
                    case SiEDialogType.eSiDeleteFileDialog:
                    {
                        DataContext = new SiCDialogDeleteFileViewModel();
                        break;
                    }
                    case SiEDialogType.eSiTextDisplayDialog:
                    {
                        DataContext = new SiCDialogTextDisplayViewModel();
                        break;
                    }
                    default:
                    {
                        DataContext = null;
                        break;
                    }
                }
                var newViewModel = DataContext as SiICommandViewModel;
                // When the control is not yet loaded, OnLoaded registers the new view model later.
                if (IsLoaded && newViewModel != null)
                {
                    newViewModel.RegisterCommandBindings(this);
                }
            }
            // Must precede the style lookup because StyleKey reads DialogType; e.g. a text input
            // dialog looks up the key named eSiTextInputDialog, and a missing resource sets Style
            // to null.
            DialogType = info.m_eDialogType;
            Style = TryFindResource(StyleKey) as Style;

            // An absent value keeps the previous RememberAnswer.
            if( info.m_tsRememberAnswer.HasValue == true )
            {
                RememberAnswer = info.m_tsRememberAnswer.Value;
            }

            // Null clears the subheader, an ignore marker keeps the current one, and any other
            // text replaces it.
            if( info.m_sSubHeader != null )
            {
                if (VelleVan.Consts.SiSStringTemplates.IsIgnore(info.m_sSubHeader) == false)
                {
                    SubHeader = info.m_sSubHeader; 
                    // Set after SubHeader because its setter resets the flag to false.
                    HasSubHeaderChanged = true;
                }
            }
            else
            {
                SubHeader = null;
            }
            // Same three cases as the subheader; a resource that is missing or is neither an
            // ImageBrush nor a BitmapImage leaves ImageResource unchanged.
            if( info.m_sImageResourceId != null )
            {
                if (VelleVan.Consts.SiSStringTemplates.IsIgnore(info.m_sImageResourceId) == false)
                {
                    var resource = Application.Current.TryFindResource(info.m_sImageResourceId);
                    var resourceBrush = resource as ImageBrush;
                    if (resourceBrush != null)
                    {
                        ImageResource = resourceBrush.ImageSource;
                    }
                    else
                    {
                        var imageResource = resource as System.Windows.Media.Imaging.BitmapImage;
                        if (imageResource != null)
                        {
                            ImageResource = imageResource;
                        }
                    } 
                }
            }
            else
            {
                ImageResource = null;
            }

            // Width and Height go to the control itself instead of the dictionary; e.g. Width
            // "480" sets Width to 480, while a value that fails to parse under the current culture
            // is ignored.
            if( info.m_optionalParameters != null && info.m_optionalParameters.Count > 0 )
            {
                foreach (var param in info.m_optionalParameters)
                {
                    if (param.m_sKey == "Width")
                    {
                        double width;
                        if (Double.TryParse(param.m_sValue, out width))
                        {
                            Width = width;                        
                        }
                    }
                    else if (param.m_sKey == "Height")
                    {
                        double height;
                        if (Double.TryParse(param.m_sValue, out height))
                        {
                            Height = height;                            
                        }
                    }
                    else
                    {
                        // Other keys are added or overwritten in place, so keys missing from a
                        // later info stay in the dictionary; for a key repeated within one info
                        // the last value wins.
                        if (OptionalParameters.ContainsKey(param.m_sKey) == false)
                        {
                            OptionalParameters.Add(param.m_sKey, param.m_sValue);
                        }
                        else if (OptionalParameters[param.m_sKey] != param.m_sValue)
                        {
                            OptionalParameters[param.m_sKey] = param.m_sValue;
                        }
                    }
                }
            }

            // Bindungen zusätzlich über den Kontext aktualisieren
            var viewModel = DataContext as SiIMessageDataContainer<SiSDialogInfo>;
            // Runs after all control properties are set, with the view model that may just have
            // been created above.
            if (viewModel != null)
            {
                viewModel.Update(info);
            }
        }
        #endregion // public-Methoden

        #region private-Methoden

        /// <summary>
        /// Also covers a view model assigned by Update before loading, whose registration was
        /// deferred until now.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            // falls der Dialog aktiv ist soll der Command beim DataContext registiert werden => dabei werden ebenso die automatischen KeyBindings erstellt
            var viewModel = DataContext as SiICommandViewModel;
            if (viewModel != null)
            {
                viewModel.RegisterCommandBindings(this);
            }
        }

        /// <summary>
        /// Eventhandler für Unloaded des Dialog Contents, da sonst nicht genutzte ViewModels (DataContext) noch aktiv sind.
        /// Beim Unloaded unabhängig vom angezeigten Modaldialog (das macht der Eventhandler beim ModalViewModel).
        /// </summary>
        private void OnUnloaded(object sender, EventArgs e)
        {
            // Paired with OnLoaded, so the view model's bindings are removed whenever the control
            // leaves the visual tree and added again if it loads once more.
            var viewModel = DataContext as SiICommandViewModel;
            if (viewModel != null)
            {
                viewModel.UnregisterCommandBindings(this);
            }
        }

        /// <summary>
        /// Skipped unless the template contains PART_ToggleExtraInfoGridButton and a parent window
        /// was passed to the constructor.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Finde die benötigten TemplateParts
            #region Binden Anzeige ToggleButton

            var showAdditionalInfoButton = this.GetTemplateChild("PART_ToggleExtraInfoGridButton") as SiCToggleButton;
            if (showAdditionalInfoButton != null && _parentWindow != null)
            {
                // Ab dem Schema InstallerConfig v5.19 ist die Einstellung hier, ob die zusätzlichen Infos im Kundenmodus stehen sollen - die Einstellung ist pro Nutzer
                showAdditionalInfoButton.IsChecked = SiCConfigurationManager.Instance.GetConfigBool(SiConfiguration.SiEConfigScope.esiUser, SiConfiguration.SiEConfigSection.esiDialog, "ShowExtraInfosInExportDialog", true, true);

                if (showAdditionalInfoButton.IsChecked.Value == true)
                {
                    // Rücksetzen für den Nutzer, damit der nächste Dialog ab jetzt zugeklappt wird
                    SiCConfigurationManager.Instance.SetConfigBool(SiConfiguration.SiEConfigScope.esiUser, SiConfiguration.SiEConfigSection.esiDialog, "ShowExtraInfosInExportDialog", false);
                }

                // TwoWay also writes changes of the window property, e.g. from
                // ToggleExtraInfoCommand, back into the button's IsChecked.
                Binding visibilityBinding = new Binding();
                visibilityBinding.Source = showAdditionalInfoButton;
                visibilityBinding.Path = new PropertyPath("IsChecked");
                visibilityBinding.Mode = BindingMode.TwoWay;
                visibilityBinding.Converter = new SiCUniversalVisibilityConverterExtension(VisibilityConverterMode.eCheckedIsTrueElseFalse);

                // The binding lives on the window, so each template application replaces the
                // earlier binding and follows the current button.
                BindingOperations.SetBinding(_parentWindow, SiCModalWindow.AdditionalInfoGridVisibilityProperty, visibilityBinding);
            }
            #endregion
        }        
        #endregion // private-Methoden

        #region Dependency Properties

        /// <summary>
        /// The key stays private so only the constructor sets ID; the default is an empty string.
        /// </summary>
        private static readonly DependencyPropertyKey IDPropertyKey = DependencyProperty.RegisterReadOnly("ID", typeof(string), typeof(SiCDialogContent), new FrameworkPropertyMetadata(string.Empty));
        public static readonly DependencyProperty IDProperty = IDPropertyKey.DependencyProperty;

        public static readonly DependencyProperty RememberAnswerProperty = DependencyProperty.Register("RememberAnswer", typeof(bool), typeof(SiCDialogContent), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty DialogTypeProperty = DependencyProperty.Register("DialogType", typeof(SiEDialogType), typeof(SiCDialogContent), new FrameworkPropertyMetadata(default(SiEDialogType)));

        public static readonly DependencyProperty StyleKeyProperty = DependencyProperty.Register("StyleKey", typeof(ComponentResourceKey), typeof(SiCDialogContent), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty SubHeaderProperty = DependencyProperty.Register("SubHeader", typeof(string), typeof(SiCDialogContent), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ImageResourceProperty = DependencyProperty.Register("ImageResource", typeof(ImageSource), typeof(SiCDialogContent), new FrameworkPropertyMetadata());

        /// <summary>
        /// No default value here; the constructor supplies the per-instance dictionary.
        /// </summary>
        public static readonly DependencyProperty OptionalParametersProperty = DependencyProperty.Register("OptionalParameters", typeof(Dictionary<string, string>), typeof(SiCDialogContent), new FrameworkPropertyMetadata());

        /// <summary>
        /// Set to true by Update when new subheader text arrives, reset by the SubHeader setter.
        /// </summary>
        public static readonly DependencyProperty HasSubHeaderChangedProperty = DependencyProperty.Register("HasSubHeaderChanged", typeof(bool), typeof(SiCDialogContent), new FrameworkPropertyMetadata(false));
        #endregion // Dependency Properties
    }
}
