/*
 * Implements a templated about dialog that shows a splash image, a grid of version entries and a
 * clickable hyperlink text. It closes itself by leaving the main window's lock-content layer. The
 * constructor picks the splash image from application resources by the current control style and
 * creates an empty version collection. It also hides child windows while the screen is visible and
 * restores them when it is hidden. OnApplyTemplate looks up the named template parts, focuses the
 * close button, sizes the content from the grid's measured column widths and wires the hyperlink.
 * Both the command and the Escape key end in ButtonClickAction, which detaches the screen,
 * collapses the layer and unlocks the interface.
 */
namespace SiCommonGUI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Windows.Media;
    using System.Diagnostics;
    using VelleVan;
    using VelleVan.Consts;

    using FenraNo;
    using FenraNo.Collection;
    using FenraNo.Commands;
    using FenraNo.CustomControls;
    using FenraNo.Manager;

    /// <summary>
    /// Closing casts Application.Current.MainWindow directly to SiCCommonMainWindow, so the screen
    /// can only close in an application whose main window is of that type; any other type throws
    /// InvalidCastException.
    /// </summary>
    public class SiCAboutScreen : Control
    {
        // To get a reference to these elements, the template must have named elements with name as specified below
        private const string _closeButtonName = "PART_CloseButton";
        private const string _versionGridName = "PART_VersionGrid";
        private const string _textBlockHyperlinkName = "PART_TextBlockHyperlink";

        // required template elements
        private Button _closeButton;
        /// <summary>
        /// Filled in OnApplyTemplate; CheckColumnLen calls UpdateLayout on this grid, so it is only
        /// called after the grid has been found.
        /// </summary>
        private DataGrid _versionGrid;
        /// <summary>
        /// Gets its mouse handler in OnApplyTemplate, and OnUnloaded removes it again.
        /// </summary>
        private TextBlock _textBlockHyperlink;

        /// <summary>
        /// Default null; the constructor sets it only when the looked-up resource is an ImageSource
        /// or an ImageBrush, otherwise it stays null.
        /// </summary>
        public static readonly DependencyProperty SplashImageProperty = DependencyProperty.Register("SplashImage", typeof(ImageSource), typeof(SiCAboutScreen),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        ///Splash Image
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Image zur Anzeige des SplashImage.")]
        public ImageSource SplashImage
        {
            get { return (ImageSource)GetValue(SplashImageProperty); }
            set { SetValue(SplashImageProperty, value); }
        }

        /// <summary>
        /// The metadata default is null; the constructor assigns a new empty collection for each
        /// instance, so the grid's items start empty instead of null.
        /// </summary>
        public static readonly DependencyProperty VersionGridItemsProperty = DependencyProperty.Register("VersionGridItems", typeof(SiCObservableCollection<VersionInfoItem>), typeof(SiCAboutScreen),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Items für VersionGrid
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Items für das VersionGrid")]
        public SiCObservableCollection<VersionInfoItem> VersionGridItems
        {
            get { return (SiCObservableCollection<VersionInfoItem>)GetValue(VersionGridItemsProperty); }
            set
            {
                 SetValue(VersionGridItemsProperty, value); }
        }

        /// <summary>
        /// Computed in OnApplyTemplate as the summed actual column widths plus 5, e.g. columns of
        /// 120, 80 and 200 give 405.
        /// </summary>
        public static readonly DependencyProperty ContentWidthProperty = DependencyProperty.Register("ContentWidth", typeof(double), typeof(SiCAboutScreen),
new FrameworkPropertyMetadata(0d));
        /// <summary>
        /// Breite des Inhaltes
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Description("Gibt die Breite des Inhalts an.")]
        public double ContentWidth
        {
            get { return (double)GetValue(ContentWidthProperty); }
            set { SetValue(ContentWidthProperty, value); }
        }

        public static readonly DependencyProperty InfoTextProperty = DependencyProperty.Register("InfoText", typeof(string), typeof(SiCAboutScreen), new FrameworkPropertyMetadata("", InfoTextPropertyChanged));

        public string InfoText
        {
            get { return (string)GetValue(InfoTextProperty); }
            set
            {
                 SetValue(InfoTextProperty, value); }
        }

        private static void InfoTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCAboutScreen currentScreen = sender as SiCAboutScreen;
            if (currentScreen != null)
            {
               string value = ((string)args.NewValue);
            }
        }

        public static readonly DependencyProperty VersionTextProperty = DependencyProperty.Register("VersionText", typeof(string), typeof(SiCAboutScreen), new FrameworkPropertyMetadata("", VersionTextPropertyChanged));

        public string VersionText
        {
            get { return (string)GetValue(VersionTextProperty); }
            set
            {
                 SetValue(VersionTextProperty, value); }
        }


        private static void VersionTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCAboutScreen currentScreen = sender as SiCAboutScreen;
            if (currentScreen != null)
            {
                string value = ((string)args.NewValue);
            }
        }

        /// <summary>
        /// Each read builds a new SiCRelayCommand around DoButtonClickCommand, so a binding gets a
        /// fresh instance every time; all of them lead to ButtonClickAction.
        /// </summary>
        public SiCRelayCommand ButtonClickCommand
        {
            get
            {
                return new SiCRelayCommand(DoButtonClickCommand);
            }
        }

        /// <summary>
        /// Makes WPF look up the theme style keyed by this type, which supplies the template with
        /// the PART_ elements.
        /// </summary>
        static SiCAboutScreen()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAboutScreen), new FrameworkPropertyMetadata(typeof(SiCAboutScreen)));
        }

        public SiCAboutScreen() : base()
        {
            // The only handler removed on unload is the hyperlink one; the visibility lambda below
            // stays attached for the instance's lifetime.
            this.Unloaded += new RoutedEventHandler(OnUnloaded);

            object splashstyle;
            // The Fluent dark style uses its own resource key; every other style uses the plain
            // key. TryFindResource returns null when the key is missing, and then neither type
            // check below matches.
            if (SiCThemeSettings.CurrentControlStyle != EControlStyle.e_FluentDark)
            {
                splashstyle = Application.Current.TryFindResource("SplashInitBackground");
            }
            else
            {
                splashstyle = Application.Current.TryFindResource("SplashInitBackground_Fluent");
            }    

            // The resource may be an image directly or an ImageBrush; for a brush its ImageSource
            // is taken.
            if (splashstyle is ImageSource)
            {
                SplashImage = splashstyle as ImageSource;
            }
            if (splashstyle is ImageBrush)
            {
                ImageBrush temp = splashstyle as ImageBrush;
                SplashImage = temp.ImageSource;
            }

            VersionGridItems = new SiCObservableCollection<VersionInfoItem>();

            // Keeps other child windows out of the way while the about screen is shown and brings
            // them back once it is hidden.
            this.IsVisibleChanged += (s, e) =>
            {
                if (this.IsVisible)
                {
                    SiCWindowService.HideAllChildWindows(this);
                }
                else
                {
                    SiCWindowService.UnhideAllChildWindows(this);
                }
            };
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (this._textBlockHyperlink != null)
            {
                this._textBlockHyperlink.MouseLeftButtonDown -= OnHyperlink_RequestNavigate;
            }
        }

        // During this function call template is applied and we have access to elements in template
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as-casts yield null for a missing or differently typed part, and the matching
            // setup step below is then skipped.
            _closeButton = GetTemplateChild(_closeButtonName) as Button;
            _versionGrid = GetTemplateChild(_versionGridName) as DataGrid;
            _textBlockHyperlink = GetTemplateChild(_textBlockHyperlinkName) as TextBlock;
            
            if (_closeButton != null)
            {
                // Initial focus
                Keyboard.Focus(_closeButton);
            }
            if(_versionGrid != null)
            {
                // CheckColumnLen forces a layout pass first, so ActualWidth holds measured values
                // here; with null columns the result is 0 and ContentWidth becomes 5.
                ContentWidth = CheckColumnLen(_versionGrid.Columns).Value + 5;
            }

            if (this._textBlockHyperlink != null)
            {
                this._textBlockHyperlink.MouseLeftButtonDown += OnHyperlink_RequestNavigate;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Handled in the preview phase, so Escape closes the screen before child elements see
            // it; Handled stops the event from routing further.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                ButtonClickAction(this, null);
            }
        }

        /// <summary>
        /// Raises the Button Click event
        /// </summary>
        private void ButtonClickAction(object sender, RoutedEventArgs e)
        {
            SiCCommonMainWindow currentMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;

            // The Contains check lets a second close skip the removal, while the unlock below
            // still runs every time.
            if (currentMainWindow.LockContentLayerInstance.Children.Contains(this))
            {
                currentMainWindow.LockContentLayerInstance.Children.Remove(this);
                currentMainWindow.LockContentLayerInstance.Visibility = Visibility.Collapsed;
            }
            UnLockInterface(currentMainWindow);
        }

        /// <summary>
        /// The parameter is ignored; the screen always closes itself.
        /// </summary>
        public void DoButtonClickCommand(object sender)
        {
            ButtonClickAction(this, null);
        }

        /// <summary>
        /// Sets the main window's UiLock to unlock with no flags, then additionally posts a
        /// close-splash workflow message.
        /// </summary>
        public void UnLockInterface(SiCCommonMainWindow currentMainWindow)
        {
            SiSLockInterfaceData uiLock = new SiSLockInterfaceData();
            uiLock.eMode = ELockInterfaceMode.e_Unlock;
            uiLock.eFlags = ELockInterfaceFlags.e_NoFlags;
            currentMainWindow.UiLock = uiLock;
            // Backstop: close splash dialog but sometimes raiseson/off does not reach either gui of
            // configurated applications when they run very slowly
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.e_CloseSplashDialog));
        }

        /// <summary>
        /// Sums up the actual widths of the given columns
        /// </summary>
        /// <param name="columns"></param>
        /// <returns></returns>
        private System.Windows.GridLength CheckColumnLen(System.Collections.ObjectModel.ObservableCollection<DataGridColumn> columns)
        {
            if (columns == null)
                return new GridLength(0);

            // Forces measure and arrange so each column's ActualWidth reflects its current
            // content; before the first layout pass the widths could still read 0.
            _versionGrid.UpdateLayout();

            // Example: columns measuring 150 and 60 give a pixel GridLength of 210.
            double width = 0;
            foreach (DataGridColumn column in columns)
            {
                width += column.ActualWidth;
            }

            return new GridLength(width);
        }

        private void SetColumnWidths(System.Collections.ObjectModel.ObservableCollection<DataGridColumn> columns)
        {
            if (columns == null)
                return;

            foreach (DataGridColumn column in columns)
            {
                column.MinWidth = column.ActualWidth;
            }
            columns[columns.Count - 1].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
        }

        /// <summary>
        /// The target comes from the translated string IDS_AboutDlg_HyperlinkUri; when it is empty
        /// nothing starts and the click is left unhandled.
        /// </summary>
        private void OnHyperlink_RequestNavigate(object sender, MouseButtonEventArgs e)
        {
            string linktext = SiCLanguageManager.TranslateString("IDS_AboutDlg_HyperlinkUri", "");
            if (!string.IsNullOrEmpty(linktext))
            {
                Process.Start(new ProcessStartInfo(linktext));
                e.Handled = true;
            }

        }

        /// <summary>
        /// One row of the version grid, holding plain strings for each column.
        /// </summary>
        public class VersionInfoItem
        {
            public string Name { get; set; }
            public string Version { get; set; }
            public string Description { get; set; }
            public string Icon { get; set; }
            public string Date { get; set; }
            public string Language { get; set; }
            public string Copyright { get; set; }
            public string ExtendedDetails { get; set; }
            public string Patents { get; set; }

            public VersionInfoItem(string Name, string Version, string Description, string Icon, string Date, string Language, string Copyright, string ExtendedDetails, string Patents)
            {
                // Name and Version get a trailing tab, e.g. "Core" and "1.2" are stored as
                // "Core\t" and "1.2\t"; the other values are kept as given.
                this.Name = Name + "\t";
                this.Version = Version + "\t";
                this.Description = Description;
                this.Icon = Icon;
                this.Date = Date;
                this.Language = Language;
                this.Copyright = Copyright;
                this.ExtendedDetails = ExtendedDetails;
                this.Patents = Patents;
            }
        }
    }
}
