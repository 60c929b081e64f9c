/*
 * Shows an about screen as an overlay inside the main window's lock-content layer. Becoming
 * visible hides the control's child windows, and becoming hidden restores them. On load it focuses
 * the close button and derives ContentWidth from the measured VersionGrid columns. Escape runs the
 * same close path: it removes the control from the lock layer, hides that layer, unlocks the
 * interface and posts the AboutDlg workflow action. Preview key handling stops every key except
 * Ctrl+A and Ctrl+C from reaching the controls inside.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls.MainWindow
{
    public partial class SiCAboutScreen : UserControl
    {
        /// <summary>
        /// Starts at 0.0 and is assigned on Loaded from the summed column widths plus a 5 unit
        /// margin.
        /// </summary>
        public static readonly DependencyProperty ContentWidthProperty =
            DependencyProperty.Register("ContentWidth", typeof(double), typeof(SiCAboutScreen),
                new FrameworkPropertyMetadata(0.0));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt die Breite des Inhalts an.")]
        public double ContentWidth
        {
            get { return (double)GetValue(ContentWidthProperty); }
            set { SetValue(ContentWidthProperty, value); }
        }

        private GridLength _cachedColumnWidth;

        public static readonly DependencyProperty InfoTextProperty =
            DependencyProperty.Register("InfoText", typeof(string), typeof(SiCAboutScreen),
            new FrameworkPropertyMetadata("", new PropertyChangedCallback(InfoTextPropertyChanged)));
        public string InfoText
        {
            get { return (string)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
        }
        private static void InfoTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCAboutScreen AC = sender as SiCAboutScreen;
            if (AC != null)
            {
                string NewValue = (string)args.NewValue;
            }
        }

        public static readonly DependencyProperty VersionTextProperty =
            DependencyProperty.Register("VersionText", typeof(string), typeof(SiCAboutScreen),
                new FrameworkPropertyMetadata("", new PropertyChangedCallback(VersionTextPropertyChanged)));
        public string VersionText
        {
            get { return (string)GetValue(VersionTextProperty); }
            set { SetValue(VersionTextProperty, value); }
        }
        private static void VersionTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCAboutScreen AC = sender as SiCAboutScreen;
            if (AC != null)
            {
                string NewValue = (string)args.NewValue;
            }
        }

        /// <summary>
        /// Name and Version get a trailing tab, so "Core" is stored as "Core\t". A null Name or
        /// Version becomes just "\t" because string concatenation treats null as empty. All other
        /// fields are stored as passed.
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

        bool _splitterMoved = false;




        public SiCAboutScreen()
        {
            InitializeComponent();

            this.Loaded += SiCAboutScreen_Loaded;
            // Hiding and unhiding stay paired with visibility, so each show hides the child
            // windows and each hide brings them back.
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

        void SiCAboutScreen_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(CloseButton);

            // Example: columns measured at 120, 80 and 200 sum to 400, so ContentWidth becomes
            // 405. A null column collection yields 0 and so 5.
            ContentWidth = CheckColumnLen(VersionGrid.Columns).Value + 5;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (e.Key == Key.Escape)
            {
                ButtonClickAction(this, null);
            }

            // alle KeyDowns gehen am overlay vorbei ... außer cursor,bildab.auf + ab .. mache hier NUR eine ausnahme für "kopieren" strg+c + strg+a
            if (!(e.Key == Key.A || e.Key == Key.C) ||
                !(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // Handled is set unless the key is A or C with either Ctrl held. Ctrl+C fails both
                // inner tests and passes on, while plain C or Ctrl+V are stopped. Escape is also
                // marked handled after closing.
                e.Handled = true;
            }
        }

        private void ButtonClickAction(object sender, RoutedEventArgs e)
        {
            // Assumes the main window is a SiCCommonMainWindow; any other type makes the cast
            // throw InvalidCastException.
            SiCCommonMainWindow currentMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;

            // Removal and hiding only happen while this control is still in the layer, so a second
            // close leaves the layer alone. The unlock below runs on every call.
            if (currentMainWindow.LockContentLayerInstance.Children.Contains(this))
            {
                currentMainWindow.LockContentLayerInstance.Children.Remove(this);
                currentMainWindow.LockContentLayerInstance.Visibility = Visibility.Hidden;
            }
            UnLockInterface(currentMainWindow);
        }

        /// <summary>
        /// Replaces UiLock with an unlocked state for all flags, then posts the level-1 AboutDlg
        /// workflow action through the message manager singleton.
        /// </summary>
        public void UnLockInterface(SiCCommonMainWindow currentMainWindow)
        {
            SiSLockInterfaceData uiLock = new SiSLockInterfaceData();
            uiLock.eMode = ELockInterfaceMode.UnLocked;
            uiLock.eFlags = ELockInterfaceFlags.All;
            currentMainWindow.UiLock = uiLock;

            VelleVan.SiCAPIMessageManager.Instance.Post(new VelleVan.SiCAPIMessageWorkflowActionLevel1(VelleVan.Consts.EWorkflowMessageMapLevel1.AboutDlg));
        }

        /// <summary>
        /// UpdateLayout forces a layout pass so ActualWidth holds measured values, which is needed
        /// during Loaded. The sum is returned as a pixel GridLength, and an empty collection gives
        /// 0.
        /// </summary>
        private GridLength CheckColumnLen(System.Collections.ObjectModel.ObservableCollection<DataGridColumn> columns)
        {
            if (columns == null) return new GridLength(0);

            VersionGrid.UpdateLayout();
            double rowLen = 0;
            foreach (var column in columns)
            {
                rowLen += column.ActualWidth;
            }
            return new GridLength(rowLen);
        }
        /// <summary>
        /// Pins each column's minimum to its measured width so none can shrink, then makes the last
        /// column star-sized to take the leftover space. Needs at least one column, because
        /// columns[Count - 1] throws on an empty collection.
        /// </summary>
        private void SetColumnWidths(System.Collections.ObjectModel.ObservableCollection<DataGridColumn> columns)
        {
            if (columns == null) return;

            foreach (var column in columns)
            {
                column.MinWidth = column.ActualWidth;
            }
            columns[columns.Count - 1].Width = new DataGridLength(1, DataGridLengthUnitType.Star);
        }

        /// <summary>
        /// The target comes from the language table key IDS_AboutDlg_HyperlinkUri and is passed to
        /// Process.Start. The click is marked handled only when a string came back.
        /// </summary>
        private void OnHyperlink_RequestNavigate(object sender, MouseButtonEventArgs e)
        {
            var uri = FenraNo.Manager.SiCLanguageManager.TranslateString("IDS_AboutDlg_HyperlinkUri");
            if (uri != null)
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri));
                e.Handled = true;
            }
        }
    }
}
