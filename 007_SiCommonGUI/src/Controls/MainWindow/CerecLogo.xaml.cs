/*
 * A themed logo control that can show a region-dependent hyperlink, and that shows or hides itself
 * in response to workflow and GUI-control messages. While it is loaded, it subscribes to the
 * level-2 administration window event and the level-3 GUI control message handler. It also adds a
 * command binding that lets a Hyperlink in its template open its URI through the shell.
 * UpdateHyperlink sets HyperlinkString and IsHyperlinkVisible from configuration, theme and
 * region. It runs on Loaded and whenever the application information manager reports a
 * RegionCountryID change.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Helper;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SiCommonGUI.Controls.MainWindow
{
    public class CerecLogo : Control   // we use Control and a special ControlTemplate defined in Generic.Resources.xaml for proper handling of visual states!
    {
        #region Constants

        /// <summary>
        /// Region codes compared as strings against SiCConfigurationManager.GetRegion(). The first
        /// three select the DACH text, and _regionUSA hides the link.
        /// </summary>
        private const string _regionGER = @"276";
        private const string _regionAUT = @"040";
        private const string _regionCHE = @"756";
        private const string _regionUSA = @"840";

        /// <summary>
        /// Resource keys passed to SiCLanguageManager.TranslateString, with an empty string as the
        /// second argument.
        /// </summary>
        private const string _hyperlinkDACH = @"IDS_StartScreen_Hyperlink_DACH";
        private const string _hyperlinkOther = @"IDS_StartScreen_Hyperlink_Other";

        #endregion

        #region Dependency properties

        /// <summary>
        /// Assigned in the static constructor and readable by template bindings through the
        /// HyperlinkString and IsHyperlinkVisible wrappers.
        /// </summary>
        public static readonly DependencyProperty HyperlinkStringProperty;
        public static readonly DependencyProperty IsHyperlinkVisibleProperty;

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Der Text des klickbaren Hyperlinks.")]
        public string HyperlinkString
        {
            get { return (string)GetValue(HyperlinkStringProperty); }
            set { SetValue(HyperlinkStringProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob der Hyperlink angezeigt werden soll.")]
        public bool IsHyperlinkVisible
        {
            get { return (bool)GetValue(IsHyperlinkVisibleProperty); }
            set { SetValue(IsHyperlinkVisibleProperty, value); }
        }

        #endregion

        #region Constructors & Destructor

        /// <summary>
        /// Registers both properties with defaults of an empty string and false, so the link stays
        /// hidden until UpdateHyperlink decides otherwise.
        /// </summary>
        static CerecLogo()
        {
            HyperlinkStringProperty = DependencyProperty.Register("HyperlinkString",
                typeof(string), typeof(CerecLogo), new FrameworkPropertyMetadata(string.Empty));

            IsHyperlinkVisibleProperty = DependencyProperty.Register("IsHyperlinkVisible",
                typeof(bool), typeof(CerecLogo), new FrameworkPropertyMetadata(false));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CerecLogo), new FrameworkPropertyMetadata(typeof(CerecLogo)));
        }
    
        #endregion
    
        #region RoutedCommands

        /// <summary>
        /// Created per instance, so the binding added in CerecLogo_Loaded handles only this
        /// control's own command, which is exposed through LinkCommand.
        /// </summary>
        private readonly RoutedUICommand _linkCommand = new RoutedUICommand("LinkCommand", "LinkCommand", typeof(CerecLogo));

        #endregion
  
        #region Constructors & Destructor
  
        /// <summary>
        /// The manager subscription is made here rather than on Loaded, so a region change still
        /// updates the hyperlink properties while the control is unloaded.
        /// </summary>
        public CerecLogo()
        {
            Loaded += CerecLogo_Loaded;
            Unloaded += CerecLogo_Unloaded;

            SiCApplicationInformationManager.Instance.PropertyChanged += OnApplicationInformationManagerPropertyChanged;
        }

        private void OnApplicationInformationManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a region change can alter the link text, so other property changes are ignored.
            if (e.PropertyName == "RegionCountryID")
            {
                UpdateHyperlink();
            }
        }

        /// <summary>
        /// Undoes the event and message subscriptions made in CerecLogo_Loaded, so a control that
        /// is loaded again does not receive each message twice.
        /// </summary>
        void CerecLogo_Unloaded(object sender, RoutedEventArgs e)
        {
            MessageHandler.MessageDelegatesHandler.EnableWindowAdministrationLevel2 -= MessageDelegatesHandler_EnableWindowAdministrationLevel2;
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIControlLevel3)).Unregister(new SiCAPIMessageHandler<SiSMessageGUIControlData>.MsgDelegate(OnMessageArrived));

            var cibind = new CommandBinding(LinkCommand, DoLinkCommand, CanDoLinkCommand);
            CommandBindings.Remove(cibind);
        }

        /// <summary>
        /// The subscriptions are made here so they pair with the teardown in CerecLogo_Unloaded.
        /// The hyperlink is recomputed because region, theme or configuration may have changed in
        /// the meantime.
        /// </summary>
        void CerecLogo_Loaded(object sender, RoutedEventArgs e)
        {
            MessageHandler.MessageDelegatesHandler.EnableWindowAdministrationLevel2 += MessageDelegatesHandler_EnableWindowAdministrationLevel2;
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIControlLevel3)).Register(new SiCAPIMessageHandler<SiSMessageGUIControlData>.MsgDelegate(OnMessageArrived));

            var cibind = new CommandBinding(LinkCommand, DoLinkCommand, CanDoLinkCommand);
            CommandBindings.Add(cibind);

            // Check hier final die Region des aktuellen Users 
            UpdateHyperlink();
        }

        /// <summary>
        /// Only messages targeting SiEControlTarget.CrowPatientInfo take effect. A true isVisible
        /// shows the control, and false collapses it so it takes no layout space.
        /// </summary>
        protected void OnMessageArrived(SiSMessageGUIControlData data)
        {
            if (data.controlKey.GetTarget() == SiEControlTarget.CrowPatientInfo)
                Visibility = data.isVisible.Value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Only the ShowWindow element is handled; other elements fall through the switch with no
        /// effect. Visibility follows EnableWindow, and whichever of this event or a GUI-control
        /// message arrives last decides it.
        /// </summary>
        void MessageDelegatesHandler_EnableWindowAdministrationLevel2(object sender, MessageHandler.EnableWindowAdministrationLevel2EventArgs e)
        {
            EWorkflowMessageMapLevel2Administration wd = e.Element;

            switch (wd)
            {
                case EWorkflowMessageMapLevel2Administration.ShowWindow:
                    Visibility = e.EnableWindow ? Visibility.Visible : Visibility.Collapsed;
                    break;       
            }
        }

        #endregion

        public RoutedUICommand LinkCommand { get { return _linkCommand; } }

        /// <summary>
        /// Always allows execution, so the command system never disables the link.
        /// </summary>
        private void CanDoLinkCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Acts only when the command was raised from a Hyperlink that has a NavigateUri; any other
        /// source is ignored.
        /// </summary>
        private void DoLinkCommand(object sender, ExecutedRoutedEventArgs e)
        {
            Hyperlink link = e.OriginalSource as Hyperlink;
            if (link != null)
            {
                if (link.NavigateUri?.AbsoluteUri != null)
                {
                    Process process = new Process();
                    try
                    {
                        // With UseShellExecute, the absolute URI is handed to the operating
                        // system, which opens it with its registered handler.
                        process.StartInfo.UseShellExecute = true;
                        process.StartInfo.FileName = link.NavigateUri.AbsoluteUri.ToString();
                        process.Start();
                    }
                    catch (Exception asdf)
                    {
                        Console.WriteLine(asdf.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves both properties unchanged when the configuration flag is off, the theme is not
        /// SoDarkBlue, or the region is null or empty. Example: region "040" gives the translated
        /// DACH text and shows the link, while "840" hides it. Any other non-empty code shows the
        /// translated text for other regions.
        /// </summary>
        private void UpdateHyperlink()
        {
            // Only show this for Theme DarkBlue AND we don't need that on SO or commercial environments
            if (SiCConfigurationManager.Instance.Configuration.StartScreenConfiguration.IsHyperlinkVisible
                && SiCThemeSettings.CurrentControlStyle == EControlStyle.SoDarkBlue)
            {
                string region = SiCConfigurationManager.Instance.GetRegion();
                if (!string.IsNullOrEmpty(region))
                {
                    if (region == _regionGER || region == _regionAUT || region == _regionCHE)
                    {
                        HyperlinkString = SiCLanguageManager.TranslateString(_hyperlinkDACH, "");
                        IsHyperlinkVisible = true;
                    }
                    else if (region != _regionUSA)
                    {
                        HyperlinkString = SiCLanguageManager.TranslateString(_hyperlinkOther, "");
                        IsHyperlinkVisible = true;
                    }
                    else
                    {
                        IsHyperlinkVisible = false;
                    }
                }
            }
        }
    }
}
