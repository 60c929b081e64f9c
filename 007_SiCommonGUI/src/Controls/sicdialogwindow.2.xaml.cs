/*
 * Hosts a modal dialog whose body, buttons, header and configuration are driven by incoming
 * dialog-info messages. Update applies a message to the content, title, header flags and button
 * list, creating or removing buttons found by type or description, and builds the configuration
 * once. Buttons created by Update share one routed command. When it fires, PrepareResponseData
 * gathers the dialog identity and any input from the content's data context, the clicked button is
 * appended, and the result is posted through the dialog manager. The command binding and culture
 * subscription last from Loaded to Unloaded, and CleanUp detaches the buttons when the window is
 * done.
 */
namespace SiCommonGUI.Controls
{
    using VelleVan.Consts;
    using SiCommonGUI.Managers;
    using SiCommonGUI.ViewModel.SidePanel;
    using FenraNo;
    using FenraNo.CustomControls;
    using FenraNo.Manager;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaktionslogik für SiCDialogWindow.xaml
    /// </summary>
    public partial class SiCDialogWindow : SiCModalWindow
    {
        public static readonly DependencyProperty DialogProperty = DependencyProperty.Register("Dialog", typeof(SiCDialogContent), typeof(SiCDialogWindow), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// This default collection instance would be shared by all windows, so the constructor
        /// gives each window its own.
        /// </summary>
        public static readonly DependencyProperty ButtonItemsProperty = DependencyProperty.Register("ButtonItems", typeof(ObservableCollection<SiCDialogButton>),
            typeof(SiCDialogWindow), new FrameworkPropertyMetadata(new ObservableCollection<SiCDialogButton>()));

        public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.Register("IsCloseButtonVisible", typeof(bool),
            typeof(SiCDialogWindow), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsSeparatorVisibleProperty = DependencyProperty.Register("IsSeparatorVisible", typeof(bool), typeof(SiCDialogWindow),
            new FrameworkPropertyMetadata(true)); // By default turned on to avoid changing old modal window layout

        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register(
            "Configuration",
            typeof(SiCDialogConfiguration),
            typeof(SiCDialogWindow),
            new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty TitleToUpperCaseProperty = DependencyProperty.Register("TitleToUpperCase", typeof(bool), typeof(SiCDialogWindow),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// One command instance per window, handed to every button that Update creates; its
        /// handlers are bound in OnLoaded.
        /// </summary>
        private readonly RoutedUICommand _buttonClickCommand = new RoutedUICommand(
            "ButtonClickCommand", "ButtonClickCommand", typeof(SiCDialogWindow));

        /// <summary>
        /// The dialog content is created from ID, and PrepareResponseData later copies the
        /// content's ID into each response. The touch control style switches uppercase titles on
        /// for this window.
        /// </summary>
        public SiCDialogWindow(string ID)
        {
            this.ButtonItems = new ObservableCollection<SiCDialogButton>();
            this.InitializeComponent();
            this.SuppressResponseOnClose = false;
            this.Dialog = new SiCDialogContent(ID);
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.LanvirioTouch)
            {
                this.TitleToUpperCase = true;
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Der Hauptteil des Dialogs")]
        public SiCDialogContent Dialog
        {
            get
            {
                return (SiCDialogContent)this.GetValue(DialogProperty);
            }

            set
            {
                this.SetValue(DialogProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Liste der Buttons")]
        public ObservableCollection<SiCDialogButton> ButtonItems
        {
            get
            {
                return (ObservableCollection<SiCDialogButton>)this.GetValue(ButtonItemsProperty);
            }

            set
            {
                this.SetValue(ButtonItemsProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Sichtbarkeit des X-Buttons")]
        public bool IsCloseButtonVisible
        {
            get
            {
                return (bool)this.GetValue(IsCloseButtonVisibleProperty);
            }

            set
            {
                this.SetValue(IsCloseButtonVisibleProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Sichtbarkeit der Trennlinie zu den Buttons")]
        public bool IsSeparatorVisible
        {
            get
            {
                return (bool)this.GetValue(IsSeparatorVisibleProperty);
            }

            set
            {
                this.SetValue(IsSeparatorVisibleProperty, value);
            }
        }

        public RoutedUICommand ButtonClickCommand
        {
            get { return this._buttonClickCommand; }
        }

        /// <summary>
        /// Starts false and can be turned on only by Update; nothing here turns it off again.
        /// </summary>
        public bool SuppressResponseOnClose { get; private set; }

        [Browsable(true), Category("Evvovik"), Description("Konfiguration für Dialog-spezifische GUI-seitige Aktionen")]
        public SiCDialogConfiguration Configuration
        {
            get
            {
                return (SiCDialogConfiguration)this.GetValue(ConfigurationProperty);
            }

            set
            {
                SetValue(ConfigurationProperty, value);
            }
        }

        [Browsable(true), Category("Evvovik"), Description("Setzt den Header in Großbuchstaben")]
        public bool TitleToUpperCase
        {
            get
            {
                return (bool)this.GetValue(TitleToUpperCaseProperty);
            }

            set
            {
                this.SetValue(TitleToUpperCaseProperty, value);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Binding here routes button clicks to DoButtonClickCommand while the window is
            // loaded.
            this.CommandBindings.Add(new CommandBinding(this.ButtonClickCommand, this.DoButtonClickCommand, this.CanDoButtonClickCommand));
            // CultureChanged is static, so its handler keeps a reference to the window until it is
            // removed in OnUnloaded.
            SiCLanguageManager.CultureChanged += this.OnCultureChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.CommandBindings.Remove(new CommandBinding(this.ButtonClickCommand, this.DoButtonClickCommand, this.CanDoButtonClickCommand));
            SiCLanguageManager.CultureChanged -= this.OnCultureChanged;
        }

        /// <summary>
        /// Reapplies uppercase to whatever Title currently holds; nothing here reloads the title
        /// text for the new culture.
        /// </summary>
        private void OnCultureChanged(object sender, CultureChangeEventArgs e)
        {
            if (this.TitleToUpperCase)
            {
                this.Title = this.Title.ToUpper();
            }
        }

        /// <summary>
        /// Builds a response that carries the dialog's identity, with empty button and parameter
        /// lists. If the content's data context implements SiIMessageDataContainer, as the
        /// text-input view model does, that context adds its own input. DoButtonClickCommand
        /// appends the clicked button afterwards.
        /// </summary>
        public SiSDialogInfo PrepareResponseData()
        {
            SiSDialogInfo responseData = new SiSDialogInfo();
            responseData.m_sID = this.Dialog.ID;
            responseData.m_tsRememberAnswer = this.Dialog.RememberAnswer;
            responseData.m_eDialogType = this.Dialog.DialogType;
            responseData.eMsgAction = SiEMessageAction.eModified;
            responseData.m_buttonList = new System.Collections.Generic.List<SiSButtonInfo>();
            responseData.m_optionalParameters = new System.Collections.Generic.List<SiSStringKeyValuePair>();

            SiCommonGUI.ViewModel.SiIMessageDataContainer<SiSDialogInfo> input = this.Dialog.DataContext as SiCommonGUI.ViewModel.SiIMessageDataContainer<SiSDialogInfo>;
            if (input != null)
            {
                input.FillResponseData(ref responseData);
            }

            return responseData;
        }

        public void Update(SiSDialogInfo info)
        {
            this.Dialog.Update(info);

            string title;
            // Do not overwrite title of a step message
            if ((info.m_eDialogType != SiEDialogType.SiCStepMessage) && (info.m_eDialogType != SiEDialogType.eSiCDisplayMode))
            {
                if (info.m_sHeader != null && !SiSStringTemplates.IsIgnore(info.m_sHeader))
                {
                    title = info.m_sHeader;
                }
                else
                {
                    title = SiCSidePanelHelper.GetApplicationStringResource("IDS_Dialog_{0}", info.m_eDialogType);
                }

                if (this.TitleToUpperCase)
                {
                    title = title.ToUpper();
                }

                this.Title = title;
            }
            else if (info.m_sHeader != null && !SiSStringTemplates.IsIgnore(info.m_sHeader))
            {
                this.Title = this.TitleToUpperCase ? info.m_sHeader.ToUpper() : info.m_sHeader;
            }

            if (info.m_tsHeaderHasCloseButton.HasValue)
            {
                this.IsCloseButtonVisible = info.m_tsHeaderHasCloseButton.Value;
            }

            if (info.m_tsHeaderHasIcon.HasValue)
            {
                // False clears the icon and true loads one keyed by the dialog type; a message
                // with no value leaves the current icon.
                if ((bool)info.m_tsHeaderHasIcon == false)
                {
                    this.HeaderImage = null;
                }
                else
                {
                    this.HeaderImage = SiCSidePanelHelper.GetApplicationImageResource("IDI_Dialog_{0}", info.m_eDialogType);
                }
            }

            // Evaluated after the title, close button and icon are settled, so header visibility
            // matches this message's final state.
            if (string.IsNullOrEmpty(this.Title) && !this.IsCloseButtonVisible && this.HeaderImage == null)
            {
                // Hide the header if there is nothing there
                this.HasHeader = false;
            }
            else
            {
                this.HasHeader = true;
            }

            // Only a true value changes it, so once set it stays on through later updates.
            if (info.m_tsSuppressResponseOnClose.HasValue && (bool)info.m_tsSuppressResponseOnClose == true)
            {
                this.SuppressResponseOnClose = true;
            }

            if (info.m_tsIsSeparatorVisible.HasValue)
            {
                this.IsSeparatorVisible = info.m_tsIsSeparatorVisible.Value;
            }

            if (info.m_buttonList != null)
            {
                // Each entry is matched to an existing button first. eAdded replaces any match
                // with a new button wired to the shared command. eModified updates a match only
                // and creates none, eRemoved drops the match, and other actions are skipped. For
                // example, eModified for a type that has no button does nothing.
                foreach (SiSButtonInfo bInfo in info.m_buttonList)
                {
                    SiCDialogButton button = this.GetButtonFromList(bInfo);

                    switch (bInfo.eMsgAction)
                    {
                        case SiEMessageAction.eAdded:
                            if (button != null)
                            {
                                this.ButtonItems.Remove(button);
                            }

                            button = new SiCDialogButton();
                            button.Command = this.ButtonClickCommand;
                            this.ButtonItems.Add(button);
                            break;
                        case SiEMessageAction.eModified:
                            break;
                        case SiEMessageAction.eRemoved:
                            if (button != null)
                            {
                                this.ButtonItems.Remove(button);
                            }

                            // Continue skips the button Update below, since a removed button has
                            // nothing to refresh.
                            continue;
                        default:
                            continue;
                    }

                    if (button != null)
                    {
                        button.Update(bInfo);
                    }
                }
            }

            // The configuration is built only once, from the first message, and initialised with
            // this window; every later message only updates it. The null checks let a message that
            // produces no configuration pass through.
            if (this.Configuration == null)
            {
                this.Configuration = (SiCDialogConfiguration)new SiCDialogConfigurationConverter().Convert(info, typeof(SiCDialogConfiguration), null, SiCLanguageManager.CurrentCulture);
                this.Configuration?.Init(this);
            }

            this.Configuration?.Update(info);
        }

        /// <summary>
        /// Returns the first matching button, or null. Standard types match on ButtonType. Custom
        /// buttons match when the description equals the button's content text, so two custom
        /// buttons with the same text resolve to the first.
        /// </summary>
        private SiCDialogButton GetButtonFromList(SiSButtonInfo info)
        {
            SiCDialogButton button = null;
            foreach (SiCDialogButton b in this.ButtonItems)
            {
                if (info.m_eButtonType != SiEButtonType.eSiCCustom)
                {
                    if (info.m_eButtonType == b.ButtonType)
                    {
                        button = b;
                        break;
                    }
                }
                else
                {
                    if (info.m_sDescription == b.Content.ToString())
                    {
                        button = b;
                        break;
                    }
                }
            }

            return button;
        }

        /// <summary>
        /// Detaches every button from the command and drops the collection. Update must not be
        /// called afterwards, since ButtonItems is then null.
        /// </summary>
        public void CleanUp()
        {
            this.Dialog = null;
            foreach (SiCDialogButton b in this.ButtonItems)
            {
                b.Command = null;
            }

            this.ButtonItems.Clear();
            this.ButtonItems = null;
        }

        private void CanDoButtonClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Dialog buttons are never disabled by the command.
            e.CanExecute = true;
        }

        private void DoButtonClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The response is built before the source is checked, but it is posted only when a
            // dialog button raised the command.
            SiSDialogInfo responseData = this.PrepareResponseData();

            SiCDialogButton button = e.OriginalSource as SiCDialogButton;
            if (button != null)
            {
                SiSButtonInfo info = new SiSButtonInfo();
                info.eMsgAction = SiEMessageAction.eModified;
                info.isSelected = true;
                info.m_eButtonType = button.ButtonType;
                info.m_sDescription = button.Description;

                responseData.m_buttonList.Add(info);

                // Only a response whose RememberAnswer is true asks the manager to remember the
                // choice, keyed by the button type as an integer.
                if (responseData.m_tsRememberAnswer == true)
                {
                    SiCDialogManager.Instance.RememberAnswer(responseData, (int)info.m_eButtonType);
                }

                SiCDialogManager.Instance.PostWFAMessage(responseData);
            }

            // Marked handled even when the source is not a button, so the command stops routing
            // here.
            e.Handled = true;
        }
    }
}
