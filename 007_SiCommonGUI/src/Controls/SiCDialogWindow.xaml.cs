/*
 * Modal dialog window that shows a SiCDialogContent body and a row of SiCDialogButtons, and turns
 * incoming SiSDialogInfo messages into its appearance and button set. Update first passes the
 * message to the content. It then sets the title, header icon, close button, separator and header
 * visibility, adds, updates or removes buttons, and creates the dialog configuration once. Every
 * button gets the window's ButtonClickCommand. A click builds a response with PrepareResponseData,
 * which lets the content's data context add its own fields, then appends the clicked button and
 * posts the response through SiCDialogManager. The command binding and the culture subscription
 * are attached on load and released on unload, and CleanUp detaches the buttons and empties the
 * window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.ViewModel;
using SiCommonGUI.ViewModel.SidePanel;
using System.Collections.ObjectModel;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Manager;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Logik für SiCDialogWindow.xaml
    /// </summary>
    public partial class SiCDialogWindow : SiCModalWindow
    {
        #region Dependency Properties

        /// <summary>
        /// Null until the constructor creates the content with the message ID.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DialogProperty = System.Windows.DependencyProperty.Register("Dialog", typeof(SiCDialogContent), typeof(SiCDialogWindow), new System.Windows.FrameworkPropertyMetadata(null));
        /// <summary>
        /// Holds the Dialog parameter
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der Hauptteil des Dialogs")]

        public SiCDialogContent Dialog
        {
            get => (SiCDialogContent)GetValue(DialogProperty);
            set => SetValue(DialogProperty, value);
        }

        /// <summary>
        /// Holds the buttons in display order; Update appends newly added buttons at the end.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ButtonItemsProperty = System.Windows.DependencyProperty.Register("ButtonItems", typeof(ObservableCollection<SiCDialogButton>), typeof(SiCDialogWindow), new System.Windows.FrameworkPropertyMetadata(new ObservableCollection<SiCDialogButton>()));
        /// <summary>
        /// Holds the ButtonItems parameter
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Liste der Buttons")]

        public ObservableCollection<SiCDialogButton> ButtonItems
        {
            get => (ObservableCollection<SiCDialogButton>)GetValue(ButtonItemsProperty);
            set => SetValue(ButtonItemsProperty, value);
        }

        /// <summary>
        /// Hidden by default; only an update that carries a close-button flag changes it.
        /// </summary>
        public static readonly DependencyProperty IsCloseButtonVisibleProperty =
            DependencyProperty.Register("IsCloseButtonVisible", typeof(bool), typeof(SiCDialogWindow),
                new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Sichtbarkeit des X-Buttons im Kopfbereich
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit des X-Buttons")]
        public bool IsCloseButtonVisible
        {
            get => (bool)GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        public static readonly DependencyProperty IsSeparatorVisibleProperty =
            DependencyProperty.Register("IsSeparatorVisible", typeof(bool), typeof(SiCDialogWindow),
                new FrameworkPropertyMetadata(true));
        /// <summary>
        /// Sichtbarkeit der Trennlinie im Dialogbereich
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit der Trennlinie zu den Buttons")]
        public bool IsSeparatorVisible
        {
            get => (bool)GetValue(IsSeparatorVisibleProperty);
            set => SetValue(IsSeparatorVisibleProperty, value);
        }

        /// <summary>
        /// One command instance per window. The Loaded handler binds it to DoButtonClickCommand, so
        /// buttons created in Update only act while that binding is in place.
        /// </summary>
        private readonly RoutedUICommand _buttonClickCommand =
            new RoutedUICommand("ButtonClickCommand", "ButtonClickCommand", typeof(SiCDialogWindow));
        /// <summary>
        /// Gets the action of the button.
        /// </summary>
        public RoutedUICommand ButtonClickCommand
        {
            get => _buttonClickCommand;
        }

        /// <summary>
        /// Null until the first Update, which creates it from the message through
        /// SiCDialogConfigurationConverter.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SiCDialogConfiguration), typeof(SiCDialogWindow),
                new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Konfiguration für Dialog-spezifische GUI-seitige Aktionen
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Konfiguration für Dialog-spezifische GUI-seitige Aktionen")]

        public SiCDialogConfiguration Configuration
        {
            get => (SiCDialogConfiguration)GetValue(ConfigurationProperty);
            set => SetValue(ConfigurationProperty, value);
        }

        /// <summary>
        /// Set by the constructor under control style Style3; Update and OnCultureChanged then
        /// upper-case the title.
        /// </summary>
        public static readonly DependencyProperty TitleToUpperCaseProperty =
            DependencyProperty.Register("TitleToUpperCase", typeof(bool), typeof(SiCDialogWindow),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Setzt den Header in Großbuchstaben, wenn die Sprache das zulässt
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Setzt den Header in Großbuchstaben")]
        public bool TitleToUpperCase
        {
            get => (bool)GetValue(TitleToUpperCaseProperty);
            set => SetValue(TitleToUpperCaseProperty, value);
        }

        public static readonly DependencyProperty HasAdditionalInfoProperty =
            DependencyProperty.Register("HasAdditionalInfo", typeof(bool), typeof(SiCDialogWindow),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Whether the dialog offers additional information (the export dialog does when configured).
        /// </summary>
        public bool HasAdditionalInfo
        {
            get => (bool)GetValue(HasAdditionalInfoProperty);
            set => SetValue(HasAdditionalInfoProperty, value);
        }

        public static readonly DependencyProperty AdditionalInfoGridVisibilityProperty =
            DependencyProperty.Register("AdditionalInfoGridVisibility", typeof(Visibility), typeof(SiCDialogWindow),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Visibility of the area that shows the additional information.
        /// </summary>
        public Visibility AdditionalInfoGridVisibility
        {
            get => (Visibility)GetValue(AdditionalInfoGridVisibilityProperty);
            set => SetValue(AdditionalInfoGridVisibilityProperty, value);
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets whether to suppress the response to CAM/OPC on close.
        /// </summary>
        public bool SuppressResponseOnClose { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="ID">Id from EventMessage</param>
        public SiCDialogWindow(string ID, bool isSidePanelsHidden) : base(isSidePanelsHidden)
        {
            InitializeComponent();
            SuppressResponseOnClose = false;
            // The metadata default of ButtonItemsProperty is a single collection shared by every
            // instance, so each window is given its own collection here.
            ButtonItems = new ObservableCollection<SiCDialogButton>();

            // Create required objects
            Dialog = new SiCDialogContent(ID, this);

            // The theme style is read only in this constructor.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Style3)
            {
                TitleToUpperCase = true;
            }
        }

        #endregion

        #region Private method

        /// <summary>
        /// Loaded Event
        /// </summary>
        /// <param name="sender">The object that is sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Ties every button's ButtonClickCommand to DoButtonClickCommand.
            // CanDoButtonClickCommand enables the command unconditionally.
            CommandBindings.Add(new CommandBinding(ButtonClickCommand, DoButtonClickCommand, CanDoButtonClickCommand));
            // This is a static event, so the window stays referenced by the language manager until
            // OnUnloaded detaches it.
            SiCLanguageManager.CultureChanged += OnCultureChanged;
        }

        /// <summary>
        /// Unloaded Event
        /// </summary>
        /// <param name="sender">The object that is sending the event.</param>
        /// <param name="e">Event parameters.</param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            CommandBindings.Remove(new CommandBinding(ButtonClickCommand, DoButtonClickCommand, CanDoButtonClickCommand));
            // Detaching from the static event lets the language manager drop its reference to this
            // window.
            SiCLanguageManager.CultureChanged -= OnCultureChanged;
        }

        #endregion Private method

        void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            // Only upper-cases the title that is already set; the title text is not reloaded for
            // the new culture.
            if (TitleToUpperCase)
            {
                Title = Title.ToUpper();
            }
        }

        #region SiComCommonInterface
        /// <summary>
        /// Method to create Response Message 
        /// </summary>
        public SiSDialogInfo PrepareResponseData()
        {
            // Builds a fresh response on every call. It holds the dialog's ID, remember-answer
            // flag and type, an Update action, and empty button and parameter lists that callers
            // such as DoButtonClickCommand fill in.
            SiSDialogInfo featureInfo = new SiSDialogInfo();
            featureInfo.m_sID = this.Dialog.ID;
            featureInfo.m_tsRememberAnswer = this.Dialog.RememberAnswer;

            featureInfo.m_eDialogType = this.Dialog.DialogType;
            featureInfo.eMsgAction = SiEMessageAction.Update;

            featureInfo.m_buttonList = new System.Collections.Generic.List<SiSButtonInfo>();
            featureInfo.m_optionalParameters = new System.Collections.Generic.List<SiSStringKeyValuePair>();

            // Only a data context that implements SiIMessageDataContainer<SiSDialogInfo> adds
            // dialog-specific fields; SiCDialogTextInputViewModel, for example, adds the typed
            // values. Otherwise the response carries just the fields set above.
            var vm = this.Dialog.DataContext as SiIMessageDataContainer<SiSDialogInfo>;
            if (vm != null)
            {
                vm.FillResponseData(ref featureInfo);
            }

            return featureInfo;
        }

        /// <summary>
        /// Updates the dialog window with the given dialog information
        /// </summary>
        /// <param name="info">current dialog information</param>
        public new void Update(SiSDialogInfo info)
        {
            // The content is updated before any of the window's own fields.
            Dialog.Update(info);

            // Update dialog parameter
            if (this.Dialog.DataContext is SiCDialogPreExportViewModel vmPreExport)
            {
                // Collects the keys of the pre-export view model's format list, in list order, as
                // the additional information entries.
                var test = new List<string>();
                foreach (var item in vmPreExport.ExportFormatList)
                {
                    test.Add(item.Key);
                }
                AdditionalInformationList = test;
            }

            // For all other dialog types the title is always rewritten, falling back to the
            // resource 'IDS_Dialog_{0}' for the dialog type when no usable header is sent.
            // ArticleInformation and PreExport keep their current title unless a header arrives.
            if (info.m_eDialogType != SiEDialogType.ArticleInformation &&
                info.m_eDialogType != SiEDialogType.PreExport)
            {
                string dialogHeader;
                if (info.m_sHeader != null && !SiSStringTemplates.IsIgnore(info.m_sHeader))
                {
                    dialogHeader = info.m_sHeader;
                }
                else
                {
                    dialogHeader = SiCSidePanelHelper.GetApplicationStringResource("IDS_Dialog_{0}", info.m_eDialogType);
                }

                if (TitleToUpperCase)
                {
                    dialogHeader = dialogHeader.ToUpper();
                }

                Title = dialogHeader;
            }
            else
            {
                if (info.m_sHeader != null && !SiSStringTemplates.IsIgnore(info.m_sHeader))
                {
                    Title = TitleToUpperCase ? info.m_sHeader.ToUpper() : info.m_sHeader;
                }
            }

            // Each of these optional flags is checked for null: null leaves the current setting,
            // and a value replaces it.
            if (info.m_tsHeaderHasCloseButton != null)
            {
                IsCloseButtonVisible = (bool) info.m_tsHeaderHasCloseButton;
            }

            if (info.m_tsHeaderHasIcon != null)
            {
                // false removes the icon; true loads 'IDI_Dialog_{0}' for the dialog type.
                if (info.m_tsHeaderHasIcon == false)
                {
                    HeaderImage = null;
                }
                else
                {
                    HeaderImage = SiCSidePanelHelper.GetApplicationImageResource("IDI_Dialog_{0}", info.m_eDialogType);
                }
            }

            // The header area is hidden only when there is no title, no close button and no icon.
            // For example, a PreExport dialog that never received header text, an icon or a close
            // button has no header.
            if (String.IsNullOrEmpty(Title) && !IsCloseButtonVisible && (null == HeaderImage))
            {
                HasHeader = false;
            }
            else
            {
                HasHeader = true;
            }

            // Only ever switches to true. The setter is private and this class never sets the
            // property back to false after the constructor, so suppression lasts for the rest of
            // the window's life.
            if (null != info.m_tsSuppressResponseOnClose &&
                true == info.m_tsSuppressResponseOnClose)
            {
                SuppressResponseOnClose = true;
            }

            if (null != info.m_tsIsSeparatorVisible)
            {
                IsSeparatorVisible = (bool)info.m_tsIsSeparatorVisible;
            }

            if (null != info.m_buttonList)
            {
                foreach (SiSButtonInfo buttonInfo in info.m_buttonList)
                {
                    // Looks up an existing button that matches this entry before acting;
                    // GetButtonFromList holds the matching rule.
                    SiCDialogButton button = GetButtonFromList(buttonInfo);
                    // Actions other than Update, Add and Remove are ignored.
                    switch (buttonInfo.eMsgAction)
                    {
                        // Update is also executed in add case, so nothing has to be done but the rest
                        case SiEMessageAction.Update:
                            // An Update for a button that is not present does nothing.
                            if (null != button)
                            {
                                button.Update(buttonInfo);
                            }
                            break;
                        case SiEMessageAction.Add:
                            if (null != button)
                            {
                                // Add replaces an existing match, so a non-custom button type
                                // never appears twice; the new button always goes to the end of
                                // the list.
                                ButtonItems.Remove(button);
                            }
                            button = new SiCDialogButton();
                            // Every added button routes its click to this window's command
                            // binding.
                            button.Command = ButtonClickCommand;
                            ButtonItems.Add(button);
                            if (null != button)
                            {
                                button.Update(buttonInfo);
                            }
                            break;
                        case SiEMessageAction.Remove:
                            if (null != button)
                            {
                                ButtonItems.Remove(button);
                            }
                            break;
                    }
                }                
            }

            // The configuration is created only once, on the first Update where the converter
            // returns one; if it returns null, the next Update tries again. Init runs only at
            // creation, while Update(info) runs for every message.
            if (Configuration == null)
            {
                Configuration = (SiCDialogConfiguration)new SiCDialogConfigurationConverter().Convert(info, typeof(SiCDialogConfiguration), null, SiCLanguageManager.CurrentCulture);
                Configuration?.Init(this);
            }
            Configuration?.Update(info);
        }

        /// <summary>
        /// Retrieves the appropriate button item from SiCDialogWindow.ButtonItems by its type.
        /// </summary>
        /// <param name="info">Information about the type of the requested button</param>
        /// <returns>The matching button, or null if there is none</returns>
        private SiCDialogButton GetButtonFromList(SiSButtonInfo info)
        {
            // Returns the first match in display order, or null. Non-custom buttons match by
            // ButtonType alone. Custom buttons match when the message description equals the
            // button's Content text.
            SiCDialogButton button = null;

            foreach (SiCDialogButton item in ButtonItems)
            {
                if ((info.m_eButtonType != SiEButtonType.Custom) &&
                    (info.m_eButtonType == item.ButtonType))
                {
                    button = item;
                    break;
                }
                if ((info.m_eButtonType == SiEButtonType.Custom) &&
                    (info.m_sDescription == item.Content.ToString()))
                {
                    button = item;
                    break;
                }
            }

            return button;
        }

        /// <summary>
        /// Clean up all items
        /// </summary>
        public void CleanUp()
        {
            // Call this last: Update and GetButtonFromList read ButtonItems, which is null
            // afterwards.
            Dialog = null;
            foreach (SiCDialogButton button in ButtonItems)
            {
                // Clearing Command detaches each button from the window's routed command before
                // the collection is dropped.
                button.Command = null;
            }
            ButtonItems.Clear();
            ButtonItems = null;
        }

        /// <summary>
        /// Binds the Button Click Command to the button element event
        /// </summary>
        /// <param name="sender">the dialog responding to this command</param>
        /// <param name="e">information about which element raised the event</param>
        private void CanDoButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // As far as the command is concerned, buttons are always enabled.
            e.CanExecute = true;
        }

        /// <summary>
        /// Creates the message response to WFA based on user input.
        /// </summary>
        /// <param name="sender">the dialog fulfilling the command</param>
        /// <param name="e">information about the sending element</param>
        private void DoButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Create dialog specific response message
            SiSDialogInfo featureInfo = PrepareResponseData();

            // OriginalSource is the element that raised the command. When it is not a
            // SiCDialogButton nothing is posted, yet the event is still marked as handled.
            SiCDialogButton button = e.OriginalSource as SiCDialogButton;

            // Send response message containing the ID
            if (button != null)
            {
                // The response carries exactly one button entry, marked as selected, naming the
                // clicked button by type and description.
                SiSButtonInfo responseButtonInfo = new SiSButtonInfo();
                responseButtonInfo.eMsgAction = SiEMessageAction.Update;
                responseButtonInfo.isSelected = true;

                responseButtonInfo.m_eButtonType = button.ButtonType;
                responseButtonInfo.m_sDescription = button.Description;
                
                featureInfo.m_buttonList.Add(responseButtonInfo);

                // The answer is stored only when the flag is true, with the button type passed as
                // an int.
                if (featureInfo.m_tsRememberAnswer == true)
                {
                    SiCDialogManager.Instance.RememberAnswer(featureInfo, (int)responseButtonInfo.m_eButtonType);
                }

                // Posted after any remembered answer has been stored.
                SiCDialogManager.Instance.PostWFAMessage(featureInfo);
            }

            // Marking the event handled stops the command from routing any further.
            e.Handled = true;
        }
        #endregion SiComCommonInterface
    }
}
