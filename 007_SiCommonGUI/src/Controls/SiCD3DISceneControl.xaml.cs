/*
 * Hosts a native Direct3D image scene inside a WPF control and passes input and layout from WPF to
 * that scene. Loading the control creates the scene through SiCAPIUserInterfaceManager, registers
 * this control's callbacks with it and shares its render surface through a D3DImage. Each
 * composition frame then redraws the surface when the scene asks for it. Mouse, keyboard, focus,
 * capture and resize events become window messages keyed by D3DImageScene. A static 200 ms timer
 * and a static set of pending locations hold back scene-location updates while any instance is
 * resizing, and a static dictionary shares ROI rectangles across every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.InteropServices;
using SiCommonGUI.Helpers;
using System.Windows.Threading;
using System.Windows.Interop;
using VelleVan.Types;
using VelleVan;
using VelleVan.Consts;
using Get3DImageSceneLocation = VelleVan.SiCAPID3DImageScene.Get3DImageSceneLocationDelegate;
using TrackMouseEventOnLeave = VelleVan.SiCAPID3DImageScene.TrackMouseEventOnLeaveDelegate;
using SetCursorPosition = VelleVan.SiCAPID3DImageScene.SetCursorPositionDelegate;
using GetCursorPosition = VelleVan.SiCAPID3DImageScene.GetCursorPositionDelegate;
using MouseButton = System.Windows.Input.MouseButton;
using GetClientRect = VelleVan.SiCAPID3DImageScene.GetClientRectDelegate;
using VelleVan.Model.POCO;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Common;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Controls
{
    public partial class SiCD3DISceneControl : UserControl
    {
        #region Members
        /// <summary>
        /// One shared timer debounces resizes for every instance. Each loaded instance adds its
        /// own Tick handler to it.
        /// </summary>
        private static DispatcherTimer _resizeRenderTimer = new DispatcherTimer
        {
            Interval = new TimeSpan(0, 0, 0, 0, 200),
            IsEnabled = false
        };

        /// <summary>
        /// Pending scene locations whose client rectangle changed while the resize timer was
        /// running. It is used as a set, with each key mapped to itself. It is static, so every
        /// instance adds to it and every instance's Tick handler replays it.
        /// </summary>
        private static Dictionary<ED3DImageSceneLocations, ED3DImageSceneLocations> _lastChangedLocations = 
            new Dictionary<ED3DImageSceneLocations, ED3DImageSceneLocations>();

        /// <summary>
        /// A mouse message whose GetMessageExtraInfo value, masked with SIGN_MASK, equals SIGN is
        /// flagged as ink. Ink mouse moves, presses and releases are then not forwarded to the
        /// scene.
        /// </summary>
        private const uint SIGN_MASK = 0xFFFFFF00;
        private const uint SIGN = 0xFF515700;

        /// <summary>
        /// The hosting window, used as the reference for client-position offsets. It is set on load
        /// and cleared on unload, so offsets can only be computed while the control is loaded.
        /// </summary>
        private Window mainWindow;
        private Point ptZero = new Point(0, 0);
        /// <summary>
        /// Scene-side frame rate filled in by scene.Render or scene.CalcFPS. At -1 it counts as not
        /// yet measured.
        /// </summary>
        private float d3dFps = -1.0f;
        /// <summary>
        /// Selects the render loop. 0 and 2 render from CompositionTarget.Rendering when the scene
        /// asks for a frame. 1 and 2 also run the idle-priority RenderingDispatcher loop. 1
        /// measures the WPF frame rate.
        /// </summary>
        private readonly int renderMode;
        /// <summary>
        /// Idle priority lets the self-requeuing render loop run only when the dispatcher has
        /// nothing more urgent, so it does not starve input or layout.
        /// </summary>
        private const DispatcherPriority renderDispPrio = DispatcherPriority.SystemIdle;
        /// <summary>
        /// WPF-side frame rate measured over windows longer than one second. At -1 it counts as not
        /// yet measured.
        /// </summary>
        private double renderFps = -1;
        private int renderNumFrames = 0;
        private DateTime renderFpsLastTime = DateTime.Now;
        /// <summary>
        /// Native handle the scene passed to SetCapture. It is echoed back by GetCapture only while
        /// WPF still reports this control as capturing the mouse.
        /// </summary>
        private IntPtr capturedWindow = IntPtr.Zero;
        private IntPtr focusedWindow = IntPtr.Zero;
        private D3DImage d3dImage = new D3DImage();
        /// <summary>
        /// Set whenever the surface must be redrawn: on resize, on enabling or disabling rendering,
        /// on a forced redraw, and whenever rendering was impossible. A successful render clears
        /// it.
        /// </summary>
        private bool d3dSceneInvalidated = true;
        /// <summary>
        /// Cache of cursors loaded from pack resources, filled on first use of each custom shape.
        /// </summary>
        private Dictionary<SiEAdvancedCursorShapes, Cursor> _resourceCursors = new Dictionary<SiEAdvancedCursorShapes, Cursor>();
        /// <summary>
        /// Held modifier keys mapped to how many refreshes they have stayed down in a row. A key is
        /// removed once it is released.
        /// </summary>
        private Dictionary<Key, ushort> modifierCounts = new Dictionary<Key, ushort>();
        private SiCKeyboardManager _currentKeyboardManager;
        /// <summary>
        /// Limits mouse-move forwarding to one per composition frame. OnRendering sets it and
        /// OnMouseMove clears it after posting.
        /// </summary>
        private bool compositionTargetRenderedSinceLastMouseMove = false;
        /// <summary>
        /// Rendering time of the last handled frame, so repeated Rendering events for the same
        /// frame are skipped.
        /// </summary>
        private TimeSpan lastRenderTime = new TimeSpan(0);
        /// <summary>
        /// The most recent mouse event seen by any handler. OnMouseMove checks it to skip the move
        /// that follows a capture gain.
        /// </summary>
        private System.Windows.Input.MouseEventArgs lastMouseEventArgs;
        /// <summary>
        /// Right-button press position, used to detect a click on release. default(Point) means no
        /// press is recorded, so a press at exactly 0,0 counts as none.
        /// </summary>
        private Point _lastMouseRightDownPosition;
        /// <summary>
        /// Timestamps of the last key events dispatched from the preview handlers. The bubbling
        /// handlers compare against them so the same event is not sent twice.
        /// </summary>
        private int _lastKeyDownTimestamp;
        private int _lastKeyUpTimestamp;

        /// <summary>
        /// Static, so every instance reads and writes the same ROI set, and GetROIList reports it
        /// to every scene.
        /// </summary>
        private static Dictionary<string, SiCROIPosition> _sidepanelROIs = new Dictionary<string, SiCROIPosition>();

        #endregion
        #region ROIs
        /// <summary>
        /// Get one of the registered ROIs by key.
        /// </summary>
        /// <param name="key">Key to be used for addressing.</param>
        /// <returns>Returns either null in case of missing key or adressed object.</returns>
        public SiCROIPosition GetROI(string key)
        {
            SiCROIPosition val;
            // TryGetValue leaves val at null when the key is absent, which gives the null return.
            _sidepanelROIs.TryGetValue(key, out val);
            return val;
        }

        /// <summary>
        /// Get a collection of all registerd ROIs.
        /// </summary>
        /// <returns>Returns the dictionary of all registered ROIs.</returns>
        public Dictionary<string, SiCROIPosition> GetROIs()
        {
            // Returns the live shared dictionary, not a copy. Changes through it reach every
            // instance and the next GetROIList call.
            return _sidepanelROIs;
        }

        /// <summary>
        /// Changes or creates a new ROI entry by key.
        /// </summary>
        /// <param name="key">Addressing key.</param>
        /// <param name="tracker">ROI object.</param>
        public void SetROI(string key, SiCROIPosition tracker)
        {
            // Removing and then adding makes the call an upsert. A plain Add would throw on an
            // existing key.
            if (_sidepanelROIs.ContainsKey(key))
                _sidepanelROIs.Remove(key);
            _sidepanelROIs.Add(key, tracker);
        }

        /// <summary>
        /// Remove a registered ROI object by key.
        /// </summary>
        /// <param name="key">Addressing key.</param>
        /// <returns>True, if Key exists and could be removed. False, if Key doesn't exist.</returns>
        public bool DeleteROI(string key)
        {
            // The ContainsKey check only makes the false return explicit. Remove alone would also
            // return false for a missing key.
            if (_sidepanelROIs.ContainsKey(key))
                return _sidepanelROIs.Remove(key);

            return false;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Set once InitRenderingScene has created the scene and attached its surface.
        /// RenderD3DScene does nothing until then, and a resize before then is applied at once
        /// instead of being delayed.
        /// </summary>
        public bool IsSceneInited { get; private set; }

        /// <summary>
        /// Indicates whether a UI frame has been requested.
        /// </summary>
        public bool IsUIFrameRequested { get; private set; }
        /// <summary>
        /// This property is defined for identifing the different Rendering controls .
        /// </summary>
        [System.ComponentModel.Category("Layout"), System.ComponentModel.Description("D3D Image Scene")]
        public ED3DImageScenes D3DImageScene
        {
            // This value picks which scene SiCAPIUserInterfaceManager creates and which one every
            // later message and lookup targets. The registration below defaults it to
            // EntrySelection, binds two-way by default and prohibits animation.
            get { return (ED3DImageScenes)GetValue(D3DImageSceneProperty); }
            set { SetValue(D3DImageSceneProperty, value); }
        }

        /// <summary>
        /// Register the D3DImageScene property enumerator.
        /// </summary>
        public static readonly DependencyProperty D3DImageSceneProperty =
                     DependencyProperty.Register("D3DImageScene",
                     typeof(ED3DImageScenes), typeof(SiCD3DISceneControl),
                     new FrameworkPropertyMetadata(ED3DImageScenes.EntrySelection,
                    FrameworkPropertyMetadataOptions.AffectsParentArrange, null, null, true,
                    UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// DependencyProperty <c>DisplayFps</c> for property FPS.
        /// </summary>
        [System.ComponentModel.Category("Layout"), System.ComponentModel.Description("Display FPS")]
        public bool DisplayFps
        {
            // Only gates UpdateFPS. Frame rates are still measured while it is false, but
            // RenderFPSText is left unchanged.
            get { return (bool)GetValue(DisplayFpsProperty); }
            set { SetValue(DisplayFpsProperty, value); }
        }

        /// <summary>
        /// DependencyProperty <c>DisplayFps</c> for property Display FPS.
        /// </summary>
        public static readonly DependencyProperty DisplayFpsProperty =
                DependencyProperty.Register("DisplayFps",
                typeof(bool), typeof(SiCD3DISceneControl),
                new FrameworkPropertyMetadata(false,
               FrameworkPropertyMetadataOptions.AffectsParentArrange, null, null, true,
               UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Key for property RenderFPSText.
        /// </summary>
        private static readonly DependencyPropertyKey RenderFPSTextPropertyKey
                = DependencyProperty.RegisterReadOnly("RenderFPSText", typeof(string), typeof(SiCD3DISceneControl),
                new PropertyMetadata());

        /// <summary>
        /// DependencyProperty <c>RenderFPSText</c> for property RenderFPSText.
        /// </summary>
        public static readonly DependencyProperty RenderFPSTextProperty =
                RenderFPSTextPropertyKey.DependencyProperty;

        /// <summary>
        /// The frame rate text shown when <c>DisplayFps</c> is set.
        /// </summary>
        public string RenderFPSText
        {
            // Backed by a read-only dependency property. Only this class can set it, through the
            // private key, while bindings can still read it.
            get { return (string)GetValue(RenderFPSTextPropertyKey.DependencyProperty); }
            private set { SetValue(RenderFPSTextPropertyKey, value); }
        }
        #region Rendering Position

        /// <summary>
        /// Each location has a window-relative Rect and a visibility flag, both settable only by
        /// this class or derived classes. Changing a Rect runs OnClientPositionChanged and setting
        /// a flag to true runs OnClientPositionVisibleChanged; both push the matching scene
        /// location.
        /// </summary>
        public Rect AcquisitionClientPosition
        {
            get { return (Rect)GetValue(AcquisitionClientPositionProperty); }
            protected set { SetValue(AcquisitionClientPositionProperty, value); }
        }

        public bool AcquisitionClientPositionVisible
        {
            get { return (bool)GetValue(AcquisitionClientPositionVisibleProperty); }
            protected set { SetValue(AcquisitionClientPositionVisibleProperty, value); }
        }

        public Rect MarginClientPosition
        {
            get { return (Rect)GetValue(MarginClientPositionProperty); }
            protected set { SetValue(MarginClientPositionProperty, value); }
        }

        public bool MarginClientPositionVisible
        {
            get { return (bool)GetValue(MarginClientPositionVisibleProperty); }
            protected set { SetValue(MarginClientPositionVisibleProperty, value); }
        }

        public Rect RestorationClientPosition
        {
            get { return (Rect)GetValue(RestorationClientPositionProperty); }
            protected set { SetValue(RestorationClientPositionProperty, value); }
        }

        public bool RestorationClientPositionVisible
        {
            get { return (bool)GetValue(RestorationClientPositionVisibleProperty); }
            protected set { SetValue(RestorationClientPositionVisibleProperty, value); }
        }

        public Rect TreatmentClientPosition
        {
            get { return (Rect)GetValue(TreatmentClientPositionProperty); }
            protected set { SetValue(TreatmentClientPositionProperty, value); }
        }

        public bool TreatmentClientPositionVisible
        {
            get { return (bool)GetValue(TreatmentClientPositionVisibleProperty); }
            protected set { SetValue(TreatmentClientPositionVisibleProperty, value); }
        }

        public Rect MillClientPosition
        {
            get { return (Rect)GetValue(MillClientPositionProperty); }
            protected set { SetValue(MillClientPositionProperty, value); }
        }

        public bool MillClientPositionVisible
        {
            get { return (bool)GetValue(MillClientPositionVisibleProperty); }
            protected set { SetValue(MillClientPositionVisibleProperty, value); }
        }

        public Rect StackDesignClientPosition
        {
            get { return (Rect)GetValue(StackDesignClientPositionProperty); }
            protected set { SetValue(StackDesignClientPositionProperty, value); }
        }

        public bool StackDesignClientPositionVisible
        {
            get { return (bool)GetValue(StackDesignClientPositionVisibleProperty); }
            protected set { SetValue(StackDesignClientPositionVisibleProperty, value); }
        }

        public Rect StackMillClientPosition
        {
            get { return (Rect)GetValue(StackMillClientPositionProperty); }
            protected set { SetValue(StackMillClientPositionProperty, value); }
        }

        public bool StackMillClientPositionVisible
        {
            get { return (bool)GetValue(StackMillClientPositionVisibleProperty); }
            protected set { SetValue(StackMillClientPositionVisibleProperty, value); }
        }

        /// <summary>
        /// Every Rect property shares OnClientPositionChanged, and every visibility property shares
        /// OnClientPositionVisibleChanged. Each callback tells the locations apart by comparing
        /// args.Property, so a new location needs a property pair here and a branch in both
        /// callbacks and in Get3DImageSceneLocation.
        /// </summary>
        public static readonly DependencyProperty AcquisitionClientPositionProperty =
            DependencyProperty.Register("AcquisitionClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty AcquisitionClientPositionVisibleProperty =
            DependencyProperty.Register("AcquisitionClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        public static readonly DependencyProperty MarginClientPositionProperty =
            DependencyProperty.Register("MarginClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty MarginClientPositionVisibleProperty =
            DependencyProperty.Register("MarginClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        public static readonly DependencyProperty RestorationClientPositionProperty =
            DependencyProperty.Register("RestorationClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty RestorationClientPositionVisibleProperty =
            DependencyProperty.Register("RestorationClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        public static readonly DependencyProperty TreatmentClientPositionProperty =
            DependencyProperty.Register("TreatmentClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty TreatmentClientPositionVisibleProperty =
            DependencyProperty.Register("TreatmentClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        public static readonly DependencyProperty MillClientPositionProperty =
            DependencyProperty.Register("MillClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty MillClientPositionVisibleProperty =
            DependencyProperty.Register("MillClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        public static readonly DependencyProperty StackDesignClientPositionProperty =
            DependencyProperty.Register("StackDesignClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty StackDesignClientPositionVisibleProperty =
            DependencyProperty.Register("StackDesignClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        public static readonly DependencyProperty StackMillClientPositionProperty =
            DependencyProperty.Register("StackMillClientPosition",
            typeof(Rect), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0),
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionChanged));

        public static readonly DependencyProperty StackMillClientPositionVisibleProperty =
            DependencyProperty.Register("StackMillClientPositionVisible",
            typeof(bool), typeof(SiCD3DISceneControl),
            new FrameworkPropertyMetadata(false,
            FrameworkPropertyMetadataOptions.AffectsRender, OnClientPositionVisibleChanged));

        /// <summary>
        /// Is called whenever a client position is set visible as a new window client position
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The event arguments</param>
        private static void OnClientPositionVisibleChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Only showing a location pushes its rectangle. Hiding it sends nothing, so the scene
            // keeps its last bounds.
            if (!(bool)args.NewValue)
                return;

            // The callback is static and shared by all instances, so the instance comes from the
            // sender.
            var thisPointer = sender as SiCD3DISceneControl;
            if (thisPointer is null)
                return;

            // Nothing is computed when no scene exists yet for this control's D3DImageScene value.
            var imageScene = VelleVan.SiCAPIUserInterfaceManager.Instance.GetD3DImageScene(
                thisPointer.D3DImageScene);

            if (imageScene is null)
                return;

            // EntrySelection is only a starting value. Every visibility property registered here
            // matches one of the branches below.
            RECT renderArea = new RECT();
            ED3DImageSceneLocations imageSceneLocation = ED3DImageSceneLocations.EntrySelection;

            // Maps the changed property to its location. For example, MarginClientPositionVisible
            // becoming true selects Margin.
            if (args.Property == AcquisitionClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.Acquisition;
            else if (args.Property == MarginClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.Margin;
            else if (args.Property == RestorationClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.Restoration;
            else if (args.Property == TreatmentClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.Treatment;
            else if (args.Property == MillClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.Mill;
            else if (args.Property == StackDesignClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.StackDesign;
            else if (args.Property == StackMillClientPositionVisibleProperty)
                imageSceneLocation = ED3DImageSceneLocations.StackMill;

            // Unlike a Rect change, a visibility change is applied at once even while the resize
            // timer runs.
            thisPointer.Get3DImageSceneLocation(imageSceneLocation, ref renderArea);
            imageScene.SetLocation(imageSceneLocation, ref renderArea);
        }

        /// <summary>
        /// Is called whenever a client position is set as a new window client position
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The event arguments</param>
        private static void OnClientPositionChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            // Same lookup as the visibility callback, but this runs on every Rect change,
            // including changes made during a resize.
            var thisPointer = sender as SiCD3DISceneControl;
            if (thisPointer is null)
                return;

            var imageScene = VelleVan.SiCAPIUserInterfaceManager.Instance.GetD3DImageScene(
                thisPointer.D3DImageScene);

            if (imageScene is null)
                return;

            RECT renderArea = new RECT();
            ED3DImageSceneLocations imageSceneLocation = ED3DImageSceneLocations.EntrySelection;

            // For example, a new MillClientPosition selects Mill, whose rectangle is read from
            // MillClientPosition in Get3DImageSceneLocation.
            if (args.Property == AcquisitionClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.Acquisition;
            else if (args.Property == MarginClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.Margin;
            else if (args.Property == RestorationClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.Restoration;
            else if (args.Property == TreatmentClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.Treatment;
            else if (args.Property == MillClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.Mill;
            else if (args.Property == StackDesignClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.StackDesign;
            else if (args.Property == StackMillClientPositionProperty)
                imageSceneLocation = ED3DImageSceneLocations.StackMill;

            // With no resize pending, the new rectangle goes to the scene at once.
            if (!_resizeRenderTimer.IsEnabled)
            {
                thisPointer.Get3DImageSceneLocation(imageSceneLocation, ref renderArea);
                imageScene.SetLocation(imageSceneLocation, ref renderArea);
            }
            else
            {
                // During a resize the location is only recorded. The timer's Tick replays it after
                // the layout settles, and the key check keeps each location recorded once.
                if (!_lastChangedLocations.ContainsKey(imageSceneLocation))
                {
                    _lastChangedLocations.Add(imageSceneLocation, imageSceneLocation);
                }
            }
        }
        #endregion
        #region Advanced Cursor Properties

        /// <summary>
        /// RegisterWindowMessage returns the same message id for the same string everywhere in the
        /// session. It is sent to the scene just before each frame that OnRendering renders.
        /// </summary>
        private static readonly int WM_ONRENDERING =
            (int)SiCWin32Helper.RegisterWindowMessage("Evvovik::WPF.OnRendering");
        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// The keyboard manager singleton is held so InitRenderingScene can attach the key handlers
        /// to it.
        /// </summary>
        public SiCD3DISceneControl()
        {
            this._currentKeyboardManager = SiCKeyboardManager.Instance;
            // Subscribed before InitializeComponent so a front-buffer change, such as a device
            // loss, toggles RenderingEnabled from the start.
            d3dImage.IsFrontBufferAvailableChanged += OnIsFrontBufferAvailableChanged;
            InitializeComponent();
            // ImageContent comes from the XAML and displays the D3DImage that the scene's surface
            // is attached to.
            ImageContent.Source = d3dImage;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            IsEnabledChanged += OnIsEnabledChanged;
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A disabled control is dimmed to half opacity. Clearing the value on enable restores
            // the styled or inherited opacity instead of pinning it at 1.
            if (IsEnabled)
                ClearValue(OpacityProperty);
            else Opacity = 0.5;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Finds the enclosing Window so CalcWindowClientPositionOffset has a reference
            // element.
            mainWindow = SiCWpfHelper.TryFindParent<Window>(this);
            // The timer is static and a control can be loaded more than once, so removing the
            // handler first keeps a single subscription per instance.
            _resizeRenderTimer.Tick -= _resizeRenderTimer_Tick;
            _resizeRenderTimer.Tick += _resizeRenderTimer_Tick;
            InitRenderingScene();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            mainWindow = null;
            // Detaching keeps an unloaded control from being driven by the shared resize timer.
            _resizeRenderTimer.Tick -= _resizeRenderTimer_Tick;
            // Also removes the CompositionTarget.Rendering handler through the property setter.
            RenderingEnabled = false;
        }

        private void OnIsFrontBufferAvailableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Rendering follows front-buffer availability. It stops while the device surface is
            // gone and resumes, with the scene invalidated, when it returns.
            RenderingEnabled = d3dImage.IsFrontBufferAvailable;
        }
        #endregion

        #region IImage3DSceneCallback Implementation

        public IntPtr SetCurorShape(SiEAdvancedCursorShapes shape)
        {
            // Callback for the scene. The WPF cursor is changed and a zero handle is returned
            // because no native cursor handle exists.
            this.Cursor = GetCursor(shape);
            return IntPtr.Zero;
        }

        private Cursor GetCursor(SiEAdvancedCursorShapes shape)
        {
            // Maps the scene's cursor shapes to WPF cursors. The custom tool shapes come from
            // cursor files, and any shape not listed here falls back to the arrow.
            switch (shape)
            {
                case SiEAdvancedCursorShapes.AdvCur_Default:
                case SiEAdvancedCursorShapes.AdvCur_Arrow:
                    return Cursors.Arrow;

                case SiEAdvancedCursorShapes.AdvCur_Hourglass:
                    return Cursors.Wait;

                case SiEAdvancedCursorShapes.AdvCur_Appstarting:
                    return Cursors.AppStarting;

                case SiEAdvancedCursorShapes.AdvCur_Hand:
                    return Cursors.Hand;

                case SiEAdvancedCursorShapes.AdvCur_Uparrow:
                    return Cursors.UpArrow;

                case SiEAdvancedCursorShapes.AdvCur_Cross:
                    return Cursors.Cross;

                case SiEAdvancedCursorShapes.AdvCur_Notallowed:
                    return Cursors.No;

                case SiEAdvancedCursorShapes.AdvCur_Help:
                    return Cursors.Help;

                case SiEAdvancedCursorShapes.AdvCur_IBeam:
                    return Cursors.IBeam;

                case SiEAdvancedCursorShapes.AdvCur_SizeAll:
                    return Cursors.SizeAll;

                case SiEAdvancedCursorShapes.AdvCur_SizeNWSE:
                    return Cursors.SizeNWSE;

                case SiEAdvancedCursorShapes.AdvCur_SizeNESW:
                    return Cursors.SizeNESW;

                case SiEAdvancedCursorShapes.AdvCur_SizeWE:
                    return Cursors.SizeWE;

                case SiEAdvancedCursorShapes.AdvCur_SizeNS:
                    return Cursors.SizeNS;

                // These six shapes have no built-in WPF cursor and are loaded from pack resources.
                case SiEAdvancedCursorShapes.AdvCur_Plus:
                case SiEAdvancedCursorShapes.AdvCur_Minus:
                case SiEAdvancedCursorShapes.AdvCur_Smooth:
                case SiEAdvancedCursorShapes.AdvCur_3D:
                case SiEAdvancedCursorShapes.AdvCur_Autoform3D:
                case SiEAdvancedCursorShapes.AdvCur_CCT:
                    return GetCursorResource(shape);

                default:
                    return Cursors.Arrow;
            }
        }

        private Cursor GetCursorResource(SiEAdvancedCursorShapes shape)
        {
            // A cursor loaded once is reused, so each resource file is read at most once per
            // instance if loading succeeds.
            if (_resourceCursors.ContainsKey(shape))
            {
                return _resourceCursors[shape];
            }

            // Only the six custom shapes set packUri. Any other shape leaves it null and ends with
            // the arrow.
            var cursorResource = default(Cursor);
            Uri packUri = null;
            switch (shape)
            {
                case SiEAdvancedCursorShapes.AdvCur_Plus:
                    packUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Cursors/SiRToolFormAddCursor.cur",
                        UriKind.RelativeOrAbsolute);
                    break;

                case SiEAdvancedCursorShapes.AdvCur_Minus:
                    packUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Cursors/SiRToolFormSubtractCursor.cur",
                        UriKind.RelativeOrAbsolute);
                    break;

                case SiEAdvancedCursorShapes.AdvCur_Smooth:
                    packUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Cursors/SiRToolFormSmoothCursor.cur",
                        UriKind.RelativeOrAbsolute);
                    break;

                case SiEAdvancedCursorShapes.AdvCur_3D:
                    packUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Cursors/SiRToolForm3DCursor.cur",
                        UriKind.RelativeOrAbsolute);
                    break;

                case SiEAdvancedCursorShapes.AdvCur_Autoform3D:
                    packUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Cursors/SiRToolAutoform3DCursor.cur",
                        UriKind.RelativeOrAbsolute);
                    break;

                case SiEAdvancedCursorShapes.AdvCur_CCT:
                    packUri = new Uri("pack://application:,,,/SiCommonSysResources;Component/Cursors/SiRCCTCursor.cur",
                        UriKind.RelativeOrAbsolute);
                    break;
            }

            // A load error yields null here rather than an exception.
            if (packUri != null)
            {
                cursorResource = GetCursorResource(packUri);
            }

            // Only successful loads are cached, so a missing resource is tried again on the next
            // request.
            if (cursorResource != null)
            {
                if (!_resourceCursors.ContainsKey(shape))
                {
                    _resourceCursors.Add(shape, cursorResource);
                }

                return cursorResource;
            }

            // Fallback when the resource could not be loaded, so the scene always gets a usable
            // cursor.
            return Cursors.Arrow;
        }

        private Cursor GetCursorResource(Uri packUri)
        {
            Cursor cur = null;
            try
            {
                // Any failure, including a missing resource or an unreadable cursor stream, is
                // swallowed by the empty catch and returns null.
                System.Windows.Resources.StreamResourceInfo info = System.Windows.Application.GetResourceStream(packUri);
                cur = new Cursor(info.Stream);
            }
            catch (Exception)
            {
            }

            return cur;
        }

        public bool RenderNotify()
        {
            // Callback for the scene asking for a redraw. It renders synchronously on the
            // dispatcher and returns whether a frame was drawn.
            return ForceAsyncRedrawDirectXContainer(false);
        }

        public void QueueUIFrame() //Evvovik_GUI_UI_17_optimized_flushing_2
        {
            // Only raises a flag. OnRendering then renders even if the scene reports no new frame,
            // and RenderD3DScene clears the flag after resending the size.
            IsUIFrameRequested = true;
        }
        #endregion

        #region ISiRenderingContainerCallback Implementation

        public IntPtr SetCapture(IntPtr capture)
        {
            // WPF capture goes to this control. The handle is stored only so GetCapture can return
            // it, and zero means the capture failed.
            if (CaptureMouse())
            {
                capturedWindow = capture;
                return capturedWindow;
            }
            return IntPtr.Zero;
        }

        public IntPtr GetCapture()
        {
            // If capture was lost, for example to another element, zero is returned even though
            // capturedWindow still holds the old handle.
            if (IsMouseCaptured)
            {
                return capturedWindow;
            }
            return IntPtr.Zero;
        }

        public bool GetClientRect(IntPtr hwnd, ref RECT rc)
        {
            // The client rectangle is the control's own size in device-independent units,
            // truncated to integers. A 640.7 x 480.2 control gives 0,0,640,480, and the hwnd
            // argument is ignored.
            rc.top = 0;
            rc.left = 0;
            rc.right = (int)ActualWidth;
            rc.bottom = (int)ActualHeight;
            return true;
        }

        /// <summary>
        /// Fills a buffer with ROI data. Format is left, top, right, bottom.
        /// </summary>
        /// <param name="hwnd">Window handle, depreacted</param>
        /// <param name="coordArray">Reference to buffer, that shall be filled with fixed ROI data.</param>
        /// <returns>Returns count of INT32 values. (Count of ROIs times 4).</returns>
        public int GetROIList(IntPtr hwnd, ref IntPtr coordArray)
        {
            int[] values;

            // Each ROI becomes four ints, left, top, right and bottom. For example, Position 10,20
            // with Size 100 x 50 gives 10, 20, 110, 70.
            List<int> tmp = new List<int>();
            foreach (var item in _sidepanelROIs.Values)
            {
                tmp.Add((int)item.Position.X);
                tmp.Add((int)item.Position.Y);
                // Right and bottom are computed as doubles and then truncated, so fractional sizes
                // round toward zero.
                tmp.Add((int)(item.Position.X + item.Size.Width));
                tmp.Add((int)(item.Position.Y + item.Size.Height));
            }

            values = tmp.ToArray();

            // Four bytes per int. The block is not freed here, so the receiver owns it and must
            // release it with the COM task allocator.
            coordArray = Marshal.AllocCoTaskMem(4 * values.Length);
            Marshal.Copy(values, 0, coordArray, values.Length);

            // The return is the number of ints, four per ROI, not the number of ROIs. No ROIs
            // gives 0.
            return values.Length;
        }

        public IntPtr SetFocus(IntPtr focus)
        {
            // Same pattern as SetCapture: WPF focus goes to this control and the handle is kept
            // for GetFocus.
            if (Focus())
            {
                focusedWindow = focus;
                return focusedWindow;
            }

            return IntPtr.Zero;
        }

        public IntPtr GetFocus()
        {
            if (IsFocused)
            {
                return focusedWindow;
            }

            return IntPtr.Zero;
        }

        public void TrackMouseEventOnLeave()
        {
        }

        private bool GetCursorPosition(out int x, out int y)
        {
            // Position relative to this control, truncated to whole device-independent units,
            // matching the coordinates used in mouse messages.
            Point cursorPosit = Mouse.GetPosition(this);
            x = (int)cursorPosit.X;
            y = (int)cursorPosit.Y;
            return true;
        }

        private bool SetCursorPosition(int x, int y)
        {
            // Scene coordinates are control-relative, while SetCursorPos needs screen coordinates,
            // so the point is converted first.
            Point pt = this.PointToScreen(new Point(x, y));
            return SiCWin32Helper.SetCursorPos((int)pt.X, (int)pt.Y);
        }
        #endregion

        #region Rendering

        private void RenderingDispatcher()
        {
            // Renders and then re-queues itself at SystemIdle priority, which forms an endless
            // idle-time loop. It is started only for render modes 1 and 2.
            RenderD3DScene();
            Dispatcher.BeginInvoke(renderDispPrio,
                new RenderingDispatcherDelegate(RenderingDispatcher));
        }

        /// <summary>
        /// Enables or disables rendering on each composition target frame.
        /// </summary>
        public bool RenderingEnabled
        {
            get
            {
                return _renderingEnabled;
            }
            set
            {
                // Setting the current value again does nothing, which prevents adding the
                // Rendering handler twice.
                if (_renderingEnabled == value)
                    return;

                _renderingEnabled = value;

                if (value)
                {
                    // Enabling hooks the per-frame callback and forces the next frame to redraw.
                    CompositionTarget.Rendering += OnRendering;
                    d3dSceneInvalidated = true;
                }
                else
                {
                    // Disabling unhooks the callback. The invalidation makes the first frame after
                    // re-enabling redraw.
                    CompositionTarget.Rendering -= OnRendering;
                    d3dSceneInvalidated = true;
                }
            }
        }

        /// <summary>
        /// Starts false, so no per-frame rendering happens until RenderingEnabled is set.
        /// </summary>
        private bool _renderingEnabled = false;

        /// <summary>
        /// Last text written to RenderFPSText, so the dependency property is set only when the text
        /// changes.
        /// </summary>
        private string renderFpsCache = default(string);

        private void OnRendering(object sender, EventArgs e)
        {
            // While a resize is pending, frames are skipped so the scene is not drawn at a size
            // about to change.
            if (_resizeRenderTimer.IsEnabled)
                return;
            var args = (RenderingEventArgs)e;

            // CompositionTarget.Rendering can fire more than once for the same frame. Comparing
            // RenderingTime handles each frame once.
            if (lastRenderTime == args.RenderingTime)
            {
                return;
            }

            lastRenderTime = args.RenderingTime;

            // Allows the next mouse move to be forwarded. Set before the visibility check, so
            // hidden controls still accept one move per frame.
            compositionTargetRenderedSinceLastMouseMove = true;

            // Only a visible control renders. Hidden or collapsed controls skip the scene work.
            var visible = Visibility == System.Windows.Visibility.Visible;

            if (visible)
            {
                var target = SiCAPIUserInterfaceManager.Instance;
                var scene = target.GetD3DImageScene(D3DImageScene);
                var handle = scene?.GetRenderTargetSurface();

                // Modes 0 and 2 render here. In mode 1 only RenderingDispatcher renders.
                if (scene != null && (renderMode == 0 || renderMode == 2))
                {
                    // Renders only when the scene starts a render, has a new frame, or
                    // QueueUIFrame asked for one, rather than on every frame.
                    if (scene.IsRenderingInitiated() || scene.IsNewFrameAvailable() || IsUIFrameRequested)
                    {
                        // Sends the registered rendering message to the scene before the frame is
                        // drawn.
                        target.DispatchSendMessage(
                            D3DImageScene, // target
                            WM_ONRENDERING, // message
                            IntPtr.Zero, // wparam
                            IntPtr.Zero // lparam
                            );

                        RenderD3DScene();
                    }
                }
            }

            // In mode 1 the frames counted here give the WPF frame rate.
            if (renderMode == 1)
            {
                var now = DateTime.Now;
                renderNumFrames++;

                // Recomputed once more than a second has passed. For example, 75 frames over 1.25
                // s gives 60 fps, after which the counter and start time reset.
                var delta = (now - renderFpsLastTime);
                if (delta.TotalSeconds > 1.0)
                {
                    // renderNumFrames counts Rendering events that passed the checks above, not
                    // frames the scene drew.
                    renderFps = renderNumFrames / delta.TotalSeconds;
                    renderNumFrames = 0;
                    renderFpsLastTime = now;
                }

                if (renderMode == 1 || !visible)
                    UpdateFPS();
            }
        }

        private bool RenderD3DScene()
        {
            var result = false;
            // Without a front buffer or before the scene exists, nothing can be drawn. The else
            // branch keeps the scene invalidated so the first possible frame redraws.
            if (d3dImage.IsFrontBufferAvailable && IsSceneInited)
            {
                var target = SiCAPIUserInterfaceManager.Instance;
                var scene = target.GetD3DImageScene(D3DImageScene);
                var handle = scene?.GetRenderTargetSurface();

                // Waits up to 150 ms for the D3DImage lock instead of blocking the UI thread
                // indefinitely.
                var lockTimeout = new Duration(new TimeSpan(0, 0, 0, 0, 150));
                bool rendered = false;

                // If the lock is not obtained, the frame is skipped and result stays false.
                if (d3dImage.TryLock(lockTimeout))
                {
                    try
                    {
                        if (scene != null)
                        {
                            int width = 0, height = 0;

                            // The back buffer is set again each time from the scene's current
                            // surface, so a surface the scene has recreated is picked up. A null
                            // surface sets a zero pointer.
                            d3dImage.SetBackBuffer(D3DResourceType.IDirect3DSurface9,
                                handle != null ? handle.DangerousGetHandle() : IntPtr.Zero);

                            // The scene can request a redraw even when nothing here invalidated
                            // it.
                            if (!d3dSceneInvalidated)
                                d3dSceneInvalidated = scene.IsRenderingInitiated();

                            // Render fills width, height and d3dFps through its ref parameters.
                            // Its return value is both this method's result and the rendered flag.
                            if (d3dSceneInvalidated && RenderingEnabled)
                            {
                                result = rendered = scene.Render(ref width, ref height, ref d3dFps);
                            }

                            // After a draw, the whole image is marked dirty so WPF recomposites
                            // it, and the invalidation is cleared.
                            if (rendered)
                            {
                                // The dirty rectangle uses the D3DImage's pixel size, replacing
                                // the width and height returned by Render.
                                width = d3dImage.PixelWidth; ;
                                height = d3dImage.PixelHeight; ;
                                d3dImage.AddDirtyRect(new
                                    System.Windows.Int32Rect(0, 0, width, height));
                                d3dSceneInvalidated = false;
                            }
                            else if (renderMode == 1)
                            {
                                // In mode 1, a frame that was not drawn still updates the scene
                                // frame rate.
                                d3dFps = scene.CalcFPS();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }

                // Paired with the TryLock above so the D3DImage can be presented.
                d3dImage.Unlock();

                // A UI frame request is completed only after an actual draw, by resending the
                // current size and clearing the request.
                if (rendered && IsUIFrameRequested) //Evvovik_GUI_UI_421_Transparent_BGC
                {
                    SendCurrentD3DImageSceneSize();
                    IsUIFrameRequested = false;
                }
            }
            else
            {
                // Records that a frame was missed so the next possible render draws regardless of
                // scene state.
                d3dSceneInvalidated = true;
            }

            // In mode 1 the FPS text is refreshed after each render attempt.
            if (renderMode == 1)
                UpdateFPS();

            return result;
        }

        private void InitRenderingScene()
        {
            // Runs once per control. Later loads keep the existing scene.
            if (IsSceneInited)
                return;

            // Both a front buffer and a hosting window are needed. Otherwise nothing happens and
            // the next load tries again.
            if (d3dImage.IsFrontBufferAvailable)
            {
                Window window = Window.GetWindow(this);

                if (window != null)
                {
                    // The scene is created against the hosting window's native handle, and its
                    // initial size is the control's current size truncated to ints.
                    IntPtr handle = (new WindowInteropHelper(window)).Handle;
                    int pixelWidth = (int)ActualWidth;
                    int pixelHeight = (int)ActualHeight;

                    var target = SiCAPIUserInterfaceManager.Instance;
                    // The enum value's name doubles as the scene's name string.
                    var scene = target.CreateD3DImageScene(
                        D3DImageScene, handle, D3DImageScene.ToString(),
                        pixelWidth, pixelHeight);

                    if (scene != null)
                    {
                        var handle1 = scene.GetRenderTargetSurface();

                        // Each registered delegate lets the scene call back into this control for
                        // cursor, redraw, capture, focus, client rect, ROIs, location bounds and
                        // cursor position. The scene must be non-null before any of them can be
                        // wired.
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.SetCurorShapeDelegate(SetCurorShape));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.RenderNotifyDelegate(RenderNotify));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.SetCaptureDelegate(SetCapture));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.GetCaptureDelegate(GetCapture));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.SetFocusDelegate(SetFocus));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.GetFocusDelegate(GetFocus));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.GetClientRectDelegate(GetClientRect));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.GetROIListDelegate(GetROIList));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.Get3DImageSceneLocationDelegate(Get3DImageSceneLocation));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.TrackMouseEventOnLeaveDelegate(TrackMouseEventOnLeave));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.SetCursorPositionDelegate(SetCursorPosition));
                        scene.RegisterDelegate(new VelleVan.SiCAPID3DImageScene.GetCursorPositionDelegate(GetCursorPosition));
                        // The initial back buffer is attached under the image lock, then the scene
                        // is invalidated and marked initialized so rendering can start.
                        d3dImage.Lock();
                        d3dImage.SetBackBuffer(D3DResourceType.IDirect3DSurface9,
                            handle1.DangerousGetHandle());
                        d3dImage.Unlock();
                        d3dSceneInvalidated = true;
                        IsSceneInited = true;
                    }

                    // Modes 1 and 2 start the idle render loop. Mode 0 relies only on
                    // CompositionTarget.Rendering.
                    if (renderMode == 1 || renderMode == 2)
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                            new RenderingDispatcherDelegate(RenderingDispatcher));
                    }
                    // Keys are taken from the application-wide keyboard manager, not only from
                    // this control, so scene shortcuts work while focus is elsewhere in the
                    // window. The handlers filter by visibility and focus.
                    _currentKeyboardManager.PreviewKeyDown += MainWindow_PreviewKeyDown;
                    _currentKeyboardManager.PreviewKeyUp += MainWindow_PreviewKeyUp;
                    _currentKeyboardManager.KeyDown += MainWindow_KeyDown;
                    _currentKeyboardManager.KeyUp += MainWindow_KeyUp;

                    // Raised whenever a hosting window was found, even if scene creation returned
                    // null.
                    OnInitializationDone();
                }
            }
        }

        /// <summary>
        /// Signature used to queue RenderingDispatcher on the dispatcher.
        /// </summary>
        public delegate void RenderingDispatcherDelegate();

        private void UpdateFPS()
        {
            // Nothing is formatted unless DisplayFps is on and at least one of the two rates has
            // been measured.
            if (DisplayFps)
            {
                // Both rates start at -1, so no text appears before the first measurement.
                if (renderFps > -1 || d3dFps > -1)
                {
                    string newFps;

                    // The D3D rate is shown only once the scene exists. Values use one decimal,
                    // for example "WPF 59.8  fps | D3D 60.0 fps".
                    if (IsSceneInited)
                    {
                        newFps = string.Format("WPF {0}  fps | D3D {1} fps",
                            renderFps.ToString("F01"), d3dFps.ToString("F01"));
                    }
                    else
                    {
                        newFps = string.Format("WPF {0}  fps", renderFps.ToString("F01"));
                    }

                    // Setting the dependency property only on change avoids a property
                    // notification on every frame.
                    if (renderFpsCache != newFps)
                    {
                        renderFpsCache = newFps;

                        RenderFPSText = renderFpsCache;
                    }
                }
            }
        }

        /// <summary>
        /// Notify the UI to redraw
        /// </summary>
        /// <param name="bUpdateLayout">Whether to force UI layout update or not</param>
        /// <returns>true/false</returns>
        public bool ForceAsyncRedrawDirectXContainer(bool bUpdateLayout)
        {
            // Invalidates first, so either branch makes the next render attempt draw.
            d3dSceneInvalidated = true;
            // The true branch only asks WPF to re-layout and redraw at Loaded priority.
            // Dispatcher.Invoke blocks until that finishes, and any exception returns false.
            if (bUpdateLayout)
            {
                // Evvovik_GUI_UI_531_First_Raycast_Effect_Not_Pickable
                return Dispatcher.Invoke(() =>
                {
                    try
                    {
                        this.InvalidateVisual();
                        this.UpdateLayout();
                        return true;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }, DispatcherPriority.Loaded);
            }

            // The false branch renders synchronously at Send priority and returns whether a frame
            // was drawn.
            return Dispatcher.Invoke(new Func<bool>(RenderD3DScene), DispatcherPriority.Send);
        }
        #endregion
        #region Size Changed
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // The base call comes first so ActualWidth and ActualHeight already hold the new size.
            base.OnRenderSizeChanged(sizeInfo);
            // Before the scene exists, the size is sent and a redraw forced at once. After that,
            // resizes are held back through the shared timer.
            if (!IsSceneInited)
            {
                SendCurrentD3DImageSceneSize();
                ForceAsyncRedrawDirectXContainer(true);
            }
            else
            {
                // Setting IsEnabled starts the timer, and Stop followed by Start restarts the 200
                // ms countdown, so Tick fires 200 ms after the last resize. While enabled,
                // OnRendering skips frames and Rect changes are only recorded.
                _resizeRenderTimer.IsEnabled = true;
                _resizeRenderTimer.Stop();
                _resizeRenderTimer.Start();
            }
        }

        private void SendCurrentD3DImageSceneSize()
        {
            // The resize message carries zero wparam and the current size packed into lparam by
            // FromSize, truncated to whole units.
            IntPtr wparam = new IntPtr(0);
            IntPtr lparam = SiCConvertHelper.FromSize(new Size((int)ActualWidth, (int)ActualHeight));
            SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                D3DImageScene, // target
                (int)EWindowMessages.WM_RESIZE, // message
                wparam, // wparam
                lparam // lparam
                );
            d3dSceneInvalidated = true;
        }

        private void _resizeRenderTimer_Tick(object sender, EventArgs e)
        {
            // The first handler to run disables the shared timer. The other instances' handlers
            // still run in the same tick because they are all on the same event.
            _resizeRenderTimer.IsEnabled = false;
            SendCurrentD3DImageSceneSize();
            ForceAsyncRedrawDirectXContainer(true);
            // Replays the locations recorded while resizing, now that layout has settled, against
            // this instance's own scene.
            if (_lastChangedLocations.Count > 0)
            {
                foreach (var entry in _lastChangedLocations)
                {
                    var imageScene = VelleVan.SiCAPIUserInterfaceManager.Instance.GetD3DImageScene(
                        D3DImageScene);
                    if (imageScene is null)
                        return;

                    RECT renderArea = new RECT();

                    // Each recorded location is recomputed from its current Rect property at Tick
                    // time, so only the latest rectangle is sent.
                    Get3DImageSceneLocation(entry.Value, ref renderArea);
                    imageScene.SetLocation(entry.Value, ref renderArea);
                }

                // Clearing is posted rather than done here, so every instance's Tick handler in
                // this tick can replay the same entries first. Clearing inside the loop would also
                // break the enumeration.
                Dispatcher.BeginInvoke(new Action(_lastChangedLocations.Clear));
            }
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Ignore invalid bounds for maximized windows with WindowStyle.None
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized &&
                Application.Current.MainWindow.WindowStyle == WindowStyle.None)
            {
                // The bounds are clamped to the main window's screen size in device-independent
                // units. For example, a 1940-wide arrange on a 1920-wide screen becomes 1920.
                if (arrangeBounds.Width > SiCWin32Helper.GetScreenBoundsFromWindowDeviceIndependent(Application.Current.MainWindow).Size.Width)
                    arrangeBounds.Width = SiCWin32Helper.GetScreenBoundsFromWindowDeviceIndependent(Application.Current.MainWindow).Size.Width;

                if (arrangeBounds.Height > SiCWin32Helper.GetScreenBoundsFromWindowDeviceIndependent(Application.Current.MainWindow).Size.Height)
                    arrangeBounds.Height = SiCWin32Helper.GetScreenBoundsFromWindowDeviceIndependent(Application.Current.MainWindow).Size.Height;
            }

            // Base arrangement runs with the clamped bounds.
            return base.ArrangeOverride(arrangeBounds);
        }
        #endregion
        #region Mouse Events


        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // The previous event is kept before this one overwrites it, so the check below can
            // tell whether this move directly follows a capture gain.
            var lastMouseEventArgs_ = lastMouseEventArgs;
            lastMouseEventArgs = e;
            var info = SiCWin32Helper.GetMessageExtraInfo();
            // Extra info from the current input message decides the ink flag. Flagged moves are
            // not forwarded.
            bool isInk = ((info & SIGN_MASK) == SIGN);

            // Evvovik_GUI_UI_15_Hide_mouse_cursor_4
            if (compositionTargetRenderedSinceLastMouseMove)
            {
                base.OnMouseMove(e);
                // A move right after gaining capture is not forwarded, and neither are ink moves.
                // The per-frame flag stays set, so the next move goes through.
                if ((!(lastMouseEventArgs_ is null) && lastMouseEventArgs_.RoutedEvent == GotMouseCaptureEvent) || isInk)
                {
                    return;
                }
                var wparam = SiCConvertHelper.FromMouseEventArgs(e);
                var lparam = SiCConvertHelper.FromPosition(e.GetPosition(this));
                SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(
                  D3DImageScene, // target
                  (int)EWindowMessages.WM_MOUSEMOVE, // message
                  wparam,
                  lparam);
                // Cleared only after a move was actually posted, blocking further moves until the
                // next rendered frame.
                compositionTargetRenderedSinceLastMouseMove = false;
            }
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Mouse messages carry button and modifier state in wparam from FromMouseEventArgs,
            // and the control-relative position in lparam.
            lastMouseEventArgs = e;
            base.OnMouseDown(e);
            var info = SiCWin32Helper.GetMessageExtraInfo();
            // Ink presses still update state and the right-button position but are not posted.
            bool isInk = ((info & SIGN_MASK) == SIGN);

            var wparam = SiCConvertHelper.FromMouseEventArgs(e);
            var lparam = SiCConvertHelper.FromPosition(e.GetPosition(this));

            int message = 0;
            int clickCount = e.ClickCount;

            // An odd click count is a press and an even one a double-click. For example,
            // ClickCount 1 and 3 send a down message and 2 sends a double-click.
            if ((clickCount & 1) == 1)
            {
                switch (e.ChangedButton)
                {
                    case MouseButton.Left:
                        message = (int)EWindowMessages.WM_LBUTTONDOWN;
                        break;

                    case MouseButton.Right:
                        this._lastMouseRightDownPosition = e.GetPosition(this);
                        message = (int)EWindowMessages.WM_RBUTTONDOWN;
                        break;

                    case MouseButton.Middle:
                        message = (int)EWindowMessages.WM_MBUTTONDOWN;
                        break;

                    case MouseButton.XButton1:
                        message = (int)EWindowMessages.WM_XBUTTONDOWN;
                        // The X buttons share one message, and the high word of wparam tells them
                        // apart: 1 for XButton1 and 2 for XButton2, as in the Win32 mouse message
                        // layout.
                        wparam = new IntPtr(wparam.ToInt32() | (0x10000));
                        break;

                    case MouseButton.XButton2:
                        message = (int)EWindowMessages.WM_XBUTTONDOWN;
                        wparam = new IntPtr(wparam.ToInt32() | (0x20000));
                        break;
                }
            }
            else
            {
                // A right double-click does not record _lastMouseRightDownPosition, so it cannot
                // end in a RightClick.
                switch (e.ChangedButton)
                {
                    case MouseButton.Left:
                        message = (int)EWindowMessages.WM_LBUTTONDBLCLK;
                        break;

                    case MouseButton.Right:
                        message = (int)EWindowMessages.WM_RBUTTONDBLCLK;
                        break;

                    case MouseButton.Middle:
                        message = (int)EWindowMessages.WM_MBUTTONDBLCLK;
                        break;

                    case MouseButton.XButton1:
                        message = (int)EWindowMessages.WM_XBUTTONDBLCLK;
                        wparam = new IntPtr(wparam.ToInt32() | (0x10000));
                        break;

                    case MouseButton.XButton2:
                        message = (int)EWindowMessages.WM_XBUTTONDBLCLK;
                        wparam = new IntPtr(wparam.ToInt32() | (0x20000));
                        break;
                }
            }

            // message stays 0 only for a button none of the cases handle.
            if (message > 0 && !isInk)
            {
                SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(
                    D3DImageScene, // target
                    message,  // message
                    wparam, // wparam
                    lparam  // lparam
                    );
            }
        }

        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            lastMouseEventArgs = e;
            base.OnMouseUp(e);
            var info = SiCWin32Helper.GetMessageExtraInfo();
            bool isInk = ((info & SIGN_MASK) == SIGN);

            var wparam = SiCConvertHelper.FromMouseEventArgs(e);
            var lparam = SiCConvertHelper.FromPosition(e.GetPosition(this));

            int message = 0;

            // Releases use the same wparam and lparam layout as presses, with no double-click
            // variant.
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    message = (int)EWindowMessages.WM_LBUTTONUP;
                    break;
                case MouseButton.Right:
                    message = (int)EWindowMessages.WM_RBUTTONUP;
                    // Only a release after a recorded right press can raise RightClick.
                    if (_lastMouseRightDownPosition != default(Point))
                    {
                        var p1_ = _lastMouseRightDownPosition;
                        var p2_ = e.GetPosition(this);
                        // dx and dy require a small tolerance, as the WM_RBUTTONDOWN->WM_RBUTTONUP sequence sometimes requires a small movement between both actions.
                        if (Math.Abs(p1_.X - p2_.X) < 3 && Math.Abs(p1_.Y - p2_.Y) < 3)
                        {
                            // Within a tolerance under 3 units on each axis this counts as a
                            // click. Down at 100,100 and up at 102,101 qualifies, while up at
                            // 103,100 does not.
                            OnRightClick();
                        }

                        // The press is consumed, so a second release cannot raise RightClick
                        // again.
                        _lastMouseRightDownPosition = default(Point);

                        // A release left of or above the control marks the event handled, so it
                        // does not route further.
                        if (p2_.X < 0.0 || p2_.Y < 0.0)
                        {
                            e.Handled = true;
                        }
                    }

                    break;
                case MouseButton.Middle:
                    message = (int)EWindowMessages.WM_MBUTTONUP;
                    break;
                case MouseButton.XButton1:
                    message = (int)EWindowMessages.WM_XBUTTONUP;
                    wparam = new IntPtr(wparam.ToInt32() | (0x10000));
                    break;
                case MouseButton.XButton2:
                    message = (int)EWindowMessages.WM_XBUTTONUP;
                    wparam = new IntPtr(wparam.ToInt32() | (0x20000));
                    break;
            }

            if (message > 0 && !isInk)
            {
                SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(
                    D3DImageScene, // target
                    message,  // message
                    wparam, // wparam
                    lparam  // lparam
                    );
            }

            // Every button release pulls keyboard focus to the control, including ink releases
            // that were not forwarded.
            Focus();
        }

		/// <summary>
		/// Right click event handler for the advanced rendering control.
		/// </summary>
		public event System.EventHandler RightClick;

		/// <summary>
		/// Fires the <see cref="RightClick"/> event.
		/// </summary>
		private void OnRightClick()
		{
			// Raised synchronously on the UI thread from OnMouseUp, with empty arguments.
			if (RightClick != null)
				RightClick.Invoke(this, EventArgs.Empty);
		}

		protected override void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
        {
            lastMouseEventArgs = e;
            base.OnMouseWheel(e);
            var loc = e.GetPosition(this);
            // Unlike other mouse messages, the wheel position is converted to screen coordinates,
            // matching the Win32 wheel message.
            loc = PointToScreen(loc);
            // Wheel delta goes in the high word of wparam above the button and modifier flags. One
            // notch of 120 becomes 120 << 16.
            var wparam = new IntPtr(SiCConvertHelper.FromMouseEventArgs(e).ToInt32() | (e.Delta << 16));
            var lparam = SiCConvertHelper.FromPosition(loc);
            SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(
                    D3DImageScene, // target
                    (int)EWindowMessages.WM_MOUSEWHEEL,  // message
                    wparam, // wparam
                    lparam  // lparam
                    );
            // Marked handled so the wheel does not also scroll a parent such as a ScrollViewer.
            e.Handled = true;
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            lastMouseEventArgs = e;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            lastMouseEventArgs = e;
            base.OnMouseLeave(e);
            // Leave is sent rather than posted, so the scene handles it before this handler
            // returns.
            SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                D3DImageScene, // target
                (int)EWindowMessages.WM_MOUSELEAVE, // message
                IntPtr.Zero, // wparam
                IntPtr.Zero // lparam
                );
        }

        protected override void OnLostMouseCapture(System.Windows.Input.MouseEventArgs e)
        {
            lastMouseEventArgs = e;
            // The scene is told its capture ended before the base handler runs.
            SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                    D3DImageScene, // target
                    (int)EWindowMessages.WM_CAPTURECHANGED, // message
                    IntPtr.Zero, // wparam
                    IntPtr.Zero // lparam
                    );
            base.OnLostMouseCapture(e);
        }

        protected override void OnGotMouseCapture(System.Windows.Input.MouseEventArgs e)
        {
            lastMouseEventArgs = e;
            base.OnGotMouseCapture(e);
        }
        #endregion
        #region Keyboard
        private bool IsFocusInLUAConsole()
        {
            bool retVal = false;
            // Focus counts as in the option drawer when the focused element or one of its
            // ancestors is a SiCCrystalOptionDrawerControl. Keys are not forwarded then, so typing
            // there stays out of the scene.
            var focus = Keyboard.FocusedElement as FrameworkElement;
            if (focus != null)
            {
                var crystalOptionDrawerControl =
                    SiCWpfHelper.TryFindParent<SiCCrystalOptionDrawerControl>(focus);
                if (crystalOptionDrawerControl != null)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The preview pass runs before any element sees the key. It forwards only while
            // visible, focus is in scope and not in the drawer, and marks the key handled when the
            // scene consumed it.
            if (this.IsVisible && IsFocusInScope() && (!IsFocusInLUAConsole()))
            {
                e.Handled = SendKeyMsg((int)EWindowMessages.WM_KEYDOWN, e);
                // The timestamp is recorded so MainWindow_KeyDown skips the bubbling copy of this
                // event.
                this._lastKeyDownTimestamp = e.Timestamp;
            }
        }

        private void MainWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (this.IsVisible && IsFocusInScope() && (!IsFocusInLUAConsole()))
            {
                e.Handled = SendKeyMsg((int)EWindowMessages.WM_KEYUP, e);
                this._lastKeyUpTimestamp = e.Timestamp;
            }
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // The bubbling pass catches keys the preview pass did not forward. Handled keys, the
            // same event seen in preview and keys while a crystal layer item is selected are
            // skipped.
            if (!e.Handled && (this._lastKeyDownTimestamp != e.Timestamp) && this.IsVisible && !IsFocusOnCrystalLayer() && (!IsFocusInLUAConsole()))
            {
                e.Handled = SendKeyMsg((int)EWindowMessages.WM_KEYDOWN, e);
            }
        }

        private void MainWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (!e.Handled && (this._lastKeyUpTimestamp != e.Timestamp) && this.IsVisible && !IsFocusOnCrystalLayer() && (!IsFocusInLUAConsole()))
            {
                e.Handled = SendKeyMsg((int)EWindowMessages.WM_KEYUP, e);
            }
        }

        private bool IsFocusOnCrystalLayer()
        {
            // Any selected item in the configuration layer manager counts as focus on the crystal
            // layer, which keeps keys from the scene.
            return SiCommonGUI.Controls.CrystalLayer.SiCConfigurationLayerManager.Instance.SelectedItem != null;
        }

        private bool IsFocusInScope()
        {
            // A selected crystal layer item overrides every other focus test.
            if (IsFocusOnCrystalLayer())
            {
                return false;
            }

            // Focus on the main window itself counts as in scope, so keys reach the scene when no
            // child control holds focus.
            if (Application.Current.MainWindow.IsKeyboardFocused)
            {
                return true;
            }

            // Otherwise keys count only when keyboard focus is inside this control's focus scope.
            // No scope means out of scope.
            var scope = FocusManager.GetFocusScope(this) as UIElement;
            if (scope == null)
            {
                return false;
            }

            return scope.IsKeyboardFocusWithin;
        }

        private void RefreshModifierCount()
        {
            // When no modifier is down the counts are reset at once instead of checking each key.
            if (Keyboard.Modifiers != ModifierKeys.None)
            {
                CheckModifierKey(Key.LeftAlt);
                CheckModifierKey(Key.RightAlt);
                CheckModifierKey(Key.LeftShift);
                CheckModifierKey(Key.RightShift);
                CheckModifierKey(Key.LeftCtrl);
                CheckModifierKey(Key.RightCtrl);
                CheckModifierKey(Key.LWin);
                CheckModifierKey(Key.RWin);
            }
            else
            {
                // Clearing starts each modifier's count at zero on its next press.
                modifierCounts.Clear();
            }
        }

        private void CheckModifierKey(Key modifierKey)
        {
            // A newly held modifier starts at 0 and gains 1 on each later refresh while still
            // held. Left and right keys are tracked separately.
            if (Keyboard.IsKeyDown(modifierKey))
            {
                if (modifierCounts.ContainsKey(modifierKey))
                {
                    modifierCounts[modifierKey]++;
                }
                else
                {
                    // A count of 0 means first press. SendModifierKeyMsg turns that into a
                    // key-down without the previous-state bit.
                    modifierCounts.Add(modifierKey, 0);
                }
            }
            else
            {
                // Released modifiers are dropped, so the scene is not told about them on the next
                // key-down.
                modifierCounts.Remove(modifierKey);
            }
        }

        private IntPtr SendModifierKeyMsg(int msg, Key currentKey)
        {
            IntPtr result = IntPtr.Zero;
            // The counts are refreshed from the live keyboard state before every key message,
            // including key-ups.
            RefreshModifierCount();

            // Modifier states are only replayed before key-downs. Key-ups send nothing here and
            // return zero.
            if (msg == (int)EWindowMessages.WM_KEYDOWN)
            {
                foreach (var entry in modifierCounts)
                {
                    // The count is used as the lParam repeat field. For Shift held across three
                    // key-downs the lParams are 0, then 1 with bit 30, then 2 with bit 30.
                    int lParam = entry.Value;

                    if (lParam != 0)
                    {
                        // Bit 30 is the Win32 previous-key-state flag, set for every report after
                        // the first.
                        lParam |= 0x40000000;
                    }

                    var currentResult = SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                        D3DImageScene, msg, new IntPtr(KeyInterop.VirtualKeyFromKey(entry.Key)),
                        new IntPtr(lParam)
                        );

                    // If the pressed key is itself a held modifier, the scene's answer to this
                    // message is kept. A non-zero answer means SendKeyMsg does not send the key
                    // again.
                    if (entry.Key == currentKey)
                    {
                        result = currentResult;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts consecutive auto-repeat events for the key being sent. Any non-repeat event
        /// resets it to 0.
        /// </summary>
        private ushort repeatCount = 0;

        private bool SendKeyMsg(int msg, KeyEventArgs e)
        {
            IntPtr result;

            // Keys pressed with Alt arrive as Key.System, so the real key is taken from SystemKey.
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;

            // A repeat event adds one, so a key held through three repeats reaches 3. A fresh
            // press resets to 0.
            if (e.IsRepeat)
            {
                repeatCount++;
            }
            else
            {
                repeatCount = 0;
            }

            // Held modifiers are reported first so the scene sees them before the key itself.
            result = SendModifierKeyMsg(msg, key);

            // The key is sent unless SendModifierKeyMsg already obtained a non-zero answer for
            // this same key.
            if (result == IntPtr.Zero)
            {
                int lParam = repeatCount;

                switch (msg)
                {
                    case (int)EWindowMessages.WM_KEYUP:
                        // Key-up sets bits 30 and 31, previous state down and transition to up in
                        // the Win32 keystroke layout. A key-up with repeat count 0 gives
                        // 0xC0000000.
                        lParam |= unchecked((int)0xC0000000);
                        break;

                    case (int)EWindowMessages.WM_KEYDOWN:
                        // Only repeated key-downs carry bit 30. A first press sends the bare count
                        // 0.
                        if (repeatCount != 0)
                            lParam |= 0x40000000;
                        break;
                }

                // Bugfix for acquisition final shortcut being triggered when the focus is not on the main window
                if (repeatCount == 0)
                {
                    // Only first presses, not auto-repeats, are logged to analytics. Space and the
                    // left and right arrows are logged on key-down only, while Shift and Ctrl are
                    // logged on both down and up.
                    switch (key)
                    {
                        case Key.Space:
                        case Key.Left:
                        case Key.Right:
                            if (e.IsDown)
                                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shortcut", new { Shortcut = key.ToString(), ActiveSubSystem = FenraNo.Diagnostics.SiCLogger.ProductState?.ActiveSubSystem });
                            break;

                        case Key.LeftShift:
                        case Key.RightShift:
                        case Key.LeftCtrl:
                        case Key.RightCtrl:
                            SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shortcut", new { Shortcut = key.ToString(), ActiveSubSystem = FenraNo.Diagnostics.SiCLogger.ProductState?.ActiveSubSystem });
                            break;
                    }

                    // Digit keys 0 to 9 are logged only in the acquisition subsystem and only on
                    // key-down.
                    if (SiCommonGUI.Managers.SiCSubsystemManager.Instance.CurrentSubSystem == ESubsystemMap.ACQUISITION && e.IsDown && (key >= Key.D0 && key <= Key.D9))
                        SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "shortcut", new { Shortcut = key.ToString(), ActiveSubSystem = FenraNo.Diagnostics.SiCLogger.ProductState?.ActiveSubSystem });
                }

                // Virtual-key code in wparam and the built repeat and state flags in lParam.
                result = SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                    D3DImageScene, msg, new IntPtr(KeyInterop.VirtualKeyFromKey(key)),
                    new IntPtr(lParam)
                    );
            }

            // A zero result from the scene means it handled the key, so the callers mark the WPF
            // event handled. Any non-zero result lets it route on.
            return result == IntPtr.Zero;
        }

        #endregion
        #region Overrides


        protected override Size MeasureOverride(Size constraint)
        {
            // A hidden control still takes part in layout, so the scene gets the measure
            // constraint as its size even though OnRenderSizeChanged is not involved.
            if (Visibility == Visibility.Hidden)
            {
                var wparam = IntPtr.Zero;
                var lparam = SiCConvertHelper.FromSize(constraint);
                SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                            D3DImageScene, // target
                            (int)EWindowMessages.WM_RESIZE,  // message
                            wparam, // wparam
                            lparam  // lparam
                            );
            }
            return base.MeasureOverride(constraint);
        }

        protected override void OnLostKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // The scene is told it lost focus before the base handler runs.
            SiCAPIUserInterfaceManager.Instance.DispatchSendMessage(
                    D3DImageScene, // target
                    (int)EWindowMessages.WM_KILLFOCUS,  // message
                    IntPtr.Zero, // wparam
                    IntPtr.Zero  // lparam
                    );
            base.OnLostKeyboardFocus(e);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }
        #endregion
        #region Utils
        protected bool CalcWindowClientPositionOffset(Rect clientPos, ref RECT rc)
        {
            // Without a hosting window, from before load or after unload, no offset can be
            // computed and the caller falls back to the whole client rect.
            if (mainWindow is null)
                return false;

            // The control's top-left corner in window coordinates, which is subtracted from the
            // window-relative Rect.
            Point point = TransformToAncestor(mainWindow).Transform(ptZero);

            // For example, a control at 200,50 and a client Rect at 250,80 of size 400 x 300 give
            // 50,30,450,330. Convert.ToInt32 rounds halves to even, so 12.5 becomes 12.
            rc.left = Convert.ToInt32(clientPos.Left - point.X);
            rc.top = Convert.ToInt32(clientPos.Top - point.Y);

            rc.right = Convert.ToInt32(clientPos.Right - point.X);
            rc.bottom = Convert.ToInt32(clientPos.Bottom - point.Y);
            return true;
        }

		/// <summary>
		/// Returns the render bounds that are associated to the given <see cref="ED3DImageSceneLocations"/> value.
		/// </summary>
		/// <param name="imageSceneLocation">Determines which location should be updated.</param>
		/// <param name="rc">Stores the new bounds. Invalid if the function did not succeeded.</param>
		/// <returns>True if successful, otherwise false.</returns>
		public bool Get3DImageSceneLocation(ED3DImageSceneLocations imageSceneLocation, ref RECT rc)
        {
            // EntrySelection stands for the rectangle of the active subsystem. The screensaver,
            // wizard and any unlisted subsystem keep EntrySelection and fall through to the client
            // rect.
            if (imageSceneLocation == ED3DImageSceneLocations.EntrySelection)
            {
                switch (SiCSubsystemManager.Instance.GetActiveSubsystem())
                {
                    case ESubsystemMap.SCREENSAVER:
                    case ESubsystemMap.SCENARIODEWIZARD:
                        //keep it as is, because props are not changed on this UC
                        break;

                    case ESubsystemMap.ACQUISITION:
                        imageSceneLocation = ED3DImageSceneLocations.Acquisition;
                        break;

                    case ESubsystemMap.MARGIN:
                        imageSceneLocation = ED3DImageSceneLocations.Margin;
                        break;

                    case ESubsystemMap.RESTORATION:
                        imageSceneLocation = ED3DImageSceneLocations.Restoration;
                        break;

                    case ESubsystemMap.SCENARIOS:
                        imageSceneLocation = ED3DImageSceneLocations.Treatment;
                        break;

                    case ESubsystemMap.MILL:
                        imageSceneLocation = ED3DImageSceneLocations.Mill;
                        break;

                    case ESubsystemMap.STACK_DESIGN:
                        imageSceneLocation = ED3DImageSceneLocations.StackDesign;
                        break;

                    case ESubsystemMap.STACK_MILL:
                        imageSceneLocation = ED3DImageSceneLocations.StackMill;
                        break;
                }
            }

            // Each location reads its own Rect property. EntrySelection and failed offset
            // computations end in the full client rect.
            switch (imageSceneLocation)
            {
                case ED3DImageSceneLocations.Acquisition:
                    if (CalcWindowClientPositionOffset(AcquisitionClientPosition, ref rc))
                        return true;
                    break;

                case ED3DImageSceneLocations.Margin:
                    if (CalcWindowClientPositionOffset(MarginClientPosition, ref rc))
                        return true;
                    break;

                case ED3DImageSceneLocations.Restoration:
                    if (CalcWindowClientPositionOffset(RestorationClientPosition, ref rc))
                        return true;
                    break;

                case ED3DImageSceneLocations.Treatment:
                    if (CalcWindowClientPositionOffset(TreatmentClientPosition, ref rc))
                        return true;
                    break;

                case ED3DImageSceneLocations.Mill:
                    if (CalcWindowClientPositionOffset(MillClientPosition, ref rc))
                        return true;
                    break;

                case ED3DImageSceneLocations.StackDesign:
                    if (CalcWindowClientPositionOffset(StackDesignClientPosition, ref rc))
                        return true;
                    break;

                case ED3DImageSceneLocations.StackMill:
                    if (CalcWindowClientPositionOffset(StackMillClientPosition, ref rc))
                        return true;
                    break;
            }

            // GetClientRect fills 0,0,ActualWidth,ActualHeight and returns true, so every path
            // here ends in true.
            return GetClientRect(IntPtr.Zero, ref rc);
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the object has been initialized but is returning
        /// to the idle state.
        /// </summary>
        public event EventHandler InitializationDone;

        /// <summary>
        /// Raises the InitializationDone event.
        /// </summary>
        protected virtual void OnInitializationDone()
        {
            // Raised once per successful InitRenderingScene pass, with null event arguments.
            InitializationDone?.Invoke(this, null);
        }
        #endregion
    }
}
