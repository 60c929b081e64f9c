/*
 * Hosts the live camera view inside the main view, with a resizable frame, a media player and a
 * placeholder frame taken from its control template. The frame's size is read once from the user
 * LiveView configuration when BubbleRealSizeGrid is first set, and handed to the resize bubble. It
 * is written back on application exit only if the user dragged the bubble to a new size. Panorama
 * visibility switches the control's Margin between two stored thicknesses. While loaded, two
 * routed commands are bound: one reveals the current media file in Explorer, and one posts a
 * press-and-release of the acquire device button.
 */
using FenraNo;
using SiCommonGUI.Managers;
using SiCommonGUI.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.IO;
using VelleVan.Consts;
using VelleVan;
using System.Diagnostics;
using SiCommonGUI.Diagnostics;

namespace SiCommonGUI.Controls.Acquire
{
    /// <summary>
    /// Control um die LifeView im MainView zu steuern
    /// </summary>
    [TemplatePart(Name = _resizeBubbleName, Type = typeof(SiCResizeBubble))]
    [TemplatePart(Name = _liveViewHostName, Type = typeof(FenraNo.ThreadingUI.SiCVisualHostFrame))]
    [TemplatePart(Name = _mediaPlayerName, Type = typeof(SiCMediaPlayer))]
    [TemplatePart(Name = _noPicName, Type = typeof(SiCViewFrame))]
    public class SiCAcquireControl : Control
    {
        #region private fields ---------------------------------------------------

        /// <summary>
        /// Fallback size used when the configuration has no entry or fails to load. LoadSize also
        /// compares against it to detect that case.
        /// </summary>
        private Size _initialDefaultSize;
        /// <summary>
        /// Cached size for the current session. Size.Empty means it has not been loaded yet, and
        /// SaveSize compares against it so that an unchanged size is not written again.
        /// </summary>
        private Size _lastSize;
        /// <summary>
        /// Set on the first non-null BubbleRealSizeGrid, so the stored size is pushed to the bubble
        /// only once per control instance.
        /// </summary>
        private bool _isConfigSizeLoad;
        private const string _resizeBubbleName = "PART_ResizeBubble";
        private SiCResizeBubble _resizeBubble;
        private const string _liveViewHostName = "PART_LiveViewHost";
        private FenraNo.ThreadingUI.SiCVisualHostFrame _liveViewHost;
        private const string _mediaPlayerName = "PART_MediaPlayer";
        private SiCMediaPlayer _mediaPlayer;
        private const string _noPicName = "PART_NoPic";
        private SiCViewFrame _noPic;
        /// <summary>
        /// Kept so that OnLoaded and OnUnloaded can remove the exact binding instances they added.
        /// </summary>
        private CommandBinding _mediaPathBinding;
        private CommandBinding _deviceButtonBinding;
        #endregion

        #region Commands ---------------------------------------------------------

        readonly RoutedUICommand _mediaPathCommand = new RoutedUICommand("MediaPathCommand", "MediaPathCommand", typeof(SiCAcquireControl));
        public RoutedUICommand MediaPathCommand
        {
            get { return _mediaPathCommand; }
        }

        #endregion

        #region Properties, DependencyProperties ---------------------------------
        /// <summary>
        /// Passed to SiCResizeBubble.SetRealSize together with the loaded size. LoadSize raises it
        /// to 40 when it falls back to the maximum size.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Der initiale Top- und Bottom-Margin des AcquireControls - nur relevant solange noch nicht gedraggt wurde.")]
        public int InitialTopBottomMargin
        {
            get { return (int)GetValue(InitialTopBottomMarginProperty); }
            set { SetValue(InitialTopBottomMarginProperty, value); }
        }
        public static readonly DependencyProperty InitialTopBottomMarginProperty = DependencyProperty.Register("InitialTopBottomMargin", typeof(int), typeof(SiCAcquireControl), new FrameworkPropertyMetadata(0));

        [Category("Appearance"), Browsable(false), Description("Gibt die linke Bubble des SiCResizeBubbles zurück")]
        public FrameworkElement BubbleRealSizeGrid
        {
            get { return (FrameworkElement)GetValue(BubbleRealSizeGridProperty); }
            set { SetValue(BubbleRealSizeGridProperty, value); }
        }
        public static readonly DependencyProperty BubbleRealSizeGridProperty =
                    DependencyProperty.Register("BubbleRealSizeGrid", typeof(FrameworkElement), typeof(SiCAcquireControl),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(BubbleRealSizeGridChanged)));

        /// <summary>
        /// Triggers the one-time size load as soon as the template assigns the bubble's grid.
        /// Clearing it to null does nothing.
        /// </summary>
        private static void BubbleRealSizeGridChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCAcquireControl ctrlInstance = sender as SiCAcquireControl;

            if (args.NewValue != null && ctrlInstance != null)
            {
                ctrlInstance.SetBubbleSize();
            }
        }

        private void SetBubbleSize()
        {
            if (!_isConfigSizeLoad)
            {
                // The flag is set before the bubble is checked, so if the template part is absent
                // at this point, later assignments do not retry.
                _isConfigSizeLoad = true;
                if (_resizeBubble != null)
                {
                    _resizeBubble.SetRealSize(LoadSize(), true, InitialTopBottomMargin);
                }
            }
        }

        [Browsable(false), Category("Evvovik"), Description("Gibt die Sichtbarkeit des PanoramaView zurück")]
        public Visibility PanoramaViewVisibility
        {
            get { return (Visibility)GetValue(PanoramaViewVisibilityProperty); }
            set { SetValue(PanoramaViewVisibilityProperty, value); }
        }

        public static readonly DependencyProperty PanoramaViewVisibilityProperty =
            DependencyProperty.Register("PanoramaViewVisibility", typeof(Visibility), typeof(SiCAcquireControl),
            new FrameworkPropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(PanoramaViewVisibilityChanged)));

        private static void PanoramaViewVisibilityChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCAcquireControl ctrlInstance = sender as SiCAcquireControl;

            if (args.NewValue != null && ctrlInstance != null)
            {
                // Any value other than Visible, including Hidden, restores DefaultMargin.
                if ((Visibility)args.NewValue == Visibility.Visible)
                {
                    // SetCurrentValue changes the effective Margin without replacing a local value
                    // or binding on it, so switching back and forth leaves those intact.
                    ctrlInstance.SetCurrentValue(FrameworkElement.MarginProperty, ctrlInstance.PanoramaViewMargin);
                }
                else
                {
                    ctrlInstance.SetCurrentValue(FrameworkElement.MarginProperty, ctrlInstance.DefaultMargin);
                }
            }
        }

        [Browsable(true), Category("Layout"), Description("Property um eine DefaultMargin (z.B. abhängig vom globalen ControlStyle) zu speichern")]
        public Thickness DefaultMargin
        {
            get { return (Thickness)GetValue(DefaultMarginProperty); }
            set { SetValue(DefaultMarginProperty, value); }
        }

        public static readonly DependencyProperty DefaultMarginProperty =
            DependencyProperty.Register("DefaultMargin", typeof(Thickness), typeof(SiCAcquireControl),
            new PropertyMetadata(new Thickness()));

        [Browsable(true), Category("Layout"), Description("Speichert die PanoramaViewMargin zur Steuerung der Seitenrändergröße im PanoramaView")]
        public Thickness PanoramaViewMargin
        {
            get { return (Thickness)GetValue(PanoramaViewMarginProperty); }
            set { SetValue(PanoramaViewMarginProperty, value); }
        }

        public static readonly DependencyProperty PanoramaViewMarginProperty =
            DependencyProperty.Register("PanoramaViewMargin", typeof(Thickness), typeof(SiCAcquireControl),
            new PropertyMetadata(new Thickness()));

        #endregion

        #region constructor & destructor -----------------------------------------

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public SiCAcquireControl()
        {
            // Empty marks the cached size as not yet loaded, which forces LoadSize to read the
            // configuration once.
            _lastSize = Size.Empty;
            _initialDefaultSize = new Size(400, 500);
            // Without a running Application there is no Exit event, and the size is then never
            // saved.
            if (Application.Current != null)
            {
                Application.Current.Exit += Current_Exit;
            }
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion

        #region Constructor & Destructor Helpers ---------------------------------

        /// <summary>
        /// Static Constructor
        /// </summary>
        static SiCAcquireControl()
        {
            // Makes WPF look up the default style, and with it the template supplying the PART_
            // elements, keyed to this type instead of Control.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAcquireControl), new FrameworkPropertyMetadata(typeof(SiCAcquireControl)));
        }

        private Size LoadSize()
        {
            try
            {
                // resize bubble cached the last loaded size so we first cache the size from the settings for a new liveview session
                if (_lastSize.IsEmpty)
                {
                    _lastSize = SiCommonGUI.Helpers.SiCConfigSizeHelper.LoadSizeFromConfigurationManager(_initialDefaultSize,
                                                    SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.LiveView);
                }
            }
            catch
            {
                // Any exception while reading the configuration falls back to 400x500, which the
                // check below then treats like a missing entry.
                _lastSize = _initialDefaultSize;
            }

            // check config for behavior when size is not stored in the registry.
            // We set an extreme size here so the SiCRe bubble actually calculates the largest possible size
            if (SiCConfigurationManager.Instance.Configuration.AcquireControlConfiguration.OpenLiveViewWithMaxSizeIfNoSizeStoredInRegistry && _lastSize == _initialDefaultSize)
            {
                // Example: the configuration returns 400x500, equal to the default, and the option
                // is on, so the size becomes 10000x10000 and the top/bottom margin becomes 40. A
                // stored 640x480 passes through unchanged.
                _lastSize = new Size(10000, 10000);
                SetCurrentValue(InitialTopBottomMarginProperty, 40);
            }

            return _lastSize;
        }

        private void SaveSize(Size size)
        {
            // Writes only when the size differs from the cached one and the bubble reports a user
            // drag, so an initial size the user never dragged is not persisted.
            if (size != _lastSize && _resizeBubble != null && _resizeBubble.IsDragged)
            {
                // Updating the cache first lets a later LoadSize in the same instance return this
                // size without reading the configuration again.
                _lastSize = size;
                SiCConfigSizeHelper.SaveSize(_lastSize,
                                                SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.LiveView);
            }
        }

        #endregion

        #region Public Methods ---------------------------------------------------

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each template part is optional. A missing or wrongly typed part leaves its field
            // null, and every use of these fields below checks for that.
            _resizeBubble = GetTemplateChild(_resizeBubbleName) as SiCResizeBubble;
            if (_resizeBubble != null)
            {
                _resizeBubble.SizeChangedByUser += HandleResizeBubbleSizeChangedByUser;
            }

            _liveViewHost = GetTemplateChild(_liveViewHostName) as FenraNo.ThreadingUI.SiCVisualHostFrame;
            if(_liveViewHost != null)
            {
                _liveViewHost.SizeChanged += LiveViewHost_SizeChanged;
            }

            _mediaPlayer = GetTemplateChild(_mediaPlayerName) as SiCMediaPlayer;
            _noPic = GetTemplateChild(_noPicName) as SiCViewFrame;
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Bindings are dropped while unloaded and rebuilt on the next Loaded, so the commands
            // execute only while the control is in the tree.
            CommandBindings.Remove(_mediaPathBinding);
            CommandBindings.Remove(_deviceButtonBinding);
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Removing the previous bindings first keeps repeated Loaded events from stacking
            // duplicate bindings.
            CommandBindings.Remove(_mediaPathBinding);
            CommandBindings.Remove(_deviceButtonBinding);
            _mediaPathBinding = new CommandBinding(MediaPathCommand, DoMediaPathCommand, CanDoMediaPathCommand);
            _deviceButtonBinding = new CommandBinding(DeviceButtonClickCommand, DoButtonDeviceCommand, CanDoButtonDeviceCommand);
            CommandBindings.Add(_mediaPathBinding);
            CommandBindings.Add(_deviceButtonBinding);
        }

        void CanDoMediaPathCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always executable. The handler itself skips a missing player or file.
            e.CanExecute = true;
        }

        void DoMediaPathCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OnMediaFilePathNameHyperlinkButtonClick(sender, e);
        }

        private void LiveViewHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only a visible control with a positive size forwards it, so a collapsed 0x0 host
            // never reaches the placeholder's Ratio.
            if (_noPic != null && IsVisible == true)
            {
                if (e.NewSize.Width > 0 && e.NewSize.Height > 0)
                {
                    _noPic.Ratio = e.NewSize;
                }
            }
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            if (BubbleRealSizeGrid != null)
            {
                // RenderSize of the grid is the last laid-out size of the live view area at exit.
                SaveSize(BubbleRealSizeGrid.RenderSize);
            }
        }

        private void OnMediaFilePathNameHyperlinkButtonClick(object sender, RoutedEventArgs e)
        {
            if (_mediaPlayer != null)
            {
                // Path and name are joined without a separator, so MediaFilePath must end with one
                // for this to form a full path.
                string file = _mediaPlayer.MediaFilePath + _mediaPlayer.MediaFileName;
                if (File.Exists(file) == true)
                {
                    // Opens Explorer with the file selected. The quotes keep spaces in folder
                    // names from splitting the argument.
                    System.Diagnostics.Process.Start("explorer.exe", string.Format("/e, /select, \"{0}\"", file));
                }
            }
        }

        private void HandleResizeBubbleSizeChangedByUser(object sender, EventArgs e)
        {
            // Sends the new size as width-by-height text; for example, 640 and 480 become
            // "640x480".
            SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "resize", new { Name = "Camera-View", Ziel = BubbleRealSizeGrid.ActualWidth + "x" + BubbleRealSizeGrid.ActualHeight });
        }



        #endregion

        #region Acquire Button Handling ---------------------------------------

        readonly RoutedUICommand _deviceButtonClickCommand = new RoutedUICommand("DeviceButtonClickCommand", "DeviceButtonClickCommand", typeof(SiCAcquireControl));
        public RoutedUICommand DeviceButtonClickCommand
        {
            get { return _deviceButtonClickCommand; }
        }

        void CanDoButtonDeviceCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void DoButtonDeviceCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Posts a down state followed by an up state, which emulates one complete press of the
            // device button.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAAcqStartDeviceLevel2(ECAIButtonState.ECAB_DOWN, false));
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAAcqStartDeviceLevel2(ECAIButtonState.ECAB_UP, false));
        }

        #endregion
    }
}
