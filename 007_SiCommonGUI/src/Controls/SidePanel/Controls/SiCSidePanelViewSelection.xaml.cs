/*
 * A WPF side-panel control that presents view options as a selection list. Item infos arrive
 * through AddItem or UpdateItem, are stored in the model, get one keyboard shortcut per item type,
 * and then drive the enable flags, the local/global mode and the visual states. User actions
 * (option handlers, shortcuts, a double click on the zoom icon, slide bar changes) each post a
 * selection-list message carrying an item type and the current ActiveViewMode. For some targets
 * they also record the clicked target in the side panel manager. Event wiring is done in Loaded
 * and undone in Unloaded, and _anythingDone tracks whether a message was posted since the main
 * bubble was last shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using VelleVan;
using VelleVan.Consts;

using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Manager;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;

using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    public partial class SiCSidePanelViewSelection : UserControl, SiCommonGUI.Controls.SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<VelleVan.Consts.SiSListItemInfoBase, SiESelectionListType>, INotifyPropertyChanged
    {
        #region Public Properties

        #region IsEnabledBuccal
        /// <summary>
        /// Enable flag for the buccal option. EnabledViewOptions sets it from incoming data, and
        /// CanDoSelectViewSelection reads it so the buccal shortcut command can only execute while
        /// it is true.
        /// </summary>
        public bool IsEnabledBuccal
        {
            get { return (bool)GetValue( isEnabledBuccal ); }
            set { SetValue( isEnabledBuccal, value ); }
        }

        /// <summary>
        /// Defaults to true, so the option counts as enabled until an item info says otherwise. The
        /// other per-option flags below follow the same pattern and default.
        /// </summary>
        public static readonly DependencyProperty isEnabledBuccal = DependencyProperty.Register(
            "IsEnabledBuccal",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsEnabledCenter
        /// <summary>
        /// Enable flag for CENTER, the option selected by a double click on the zoom icon. It gates
        /// only the CENTER shortcut command, because DoSelectViewOption itself checks no flag.
        /// </summary>
        public bool IsEnabledCenter
        {
            get { return (bool)GetValue( isEnabledCenter ); }
            set { SetValue( isEnabledCenter, value ); }
        }

        public static readonly DependencyProperty isEnabledCenter = DependencyProperty.Register(
            "IsEnabledCenter",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsEnabledCervical
        public bool IsEnabledCervical
        {
            get { return (bool)GetValue( isEnabledCervical ); }
            set { SetValue( isEnabledCervical, value ); }
        }

        public static readonly DependencyProperty isEnabledCervical = DependencyProperty.Register(
            "IsEnabledCervical",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsEnabledDistal
        public bool IsEnabledDistal
        {
            get { return (bool)GetValue( isEnabledDistal ); }
            set { SetValue( isEnabledDistal, value ); }
        }

        public static readonly DependencyProperty isEnabledDistal = DependencyProperty.Register(
            "IsEnabledDistal",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsEnabledLingual
        public bool IsEnabledLingual
        {
            get { return (bool)GetValue( isEnabledLingual ); }
            set { SetValue( isEnabledLingual, value ); }
        }

        public static readonly DependencyProperty isEnabledLingual = DependencyProperty.Register(
            "IsEnabledLingual",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsEnabledMesial
        public bool IsEnabledMesial
        {
            get { return (bool)GetValue( isEnabledMesial ); }
            set { SetValue( isEnabledMesial, value ); }
        }

        public static readonly DependencyProperty isEnabledMesial = DependencyProperty.Register(
            "IsEnabledMesial",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsEnabledOcclusal
        public bool IsEnabledOcclusal
        {
            get { return (bool)GetValue( isEnabledOcclusal ); }
            set { SetValue( isEnabledOcclusal, value ); }
        }

        public static readonly DependencyProperty isEnabledOcclusal = DependencyProperty.Register(
            "IsEnabledOcclusal",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection ),
            new UIPropertyMetadata( true )
        );
        #endregion

        #region IsHeaderVisible
        /// <summary>
        /// Registered without default metadata, so it starts as false. HandleIncomingData sets it
        /// to true only once both the local and the global view have been reported visible.
        /// </summary>
        public bool IsHeaderVisible
        {
            get { return (bool)GetValue( isHeaderVisible ); }
            set { SetValue( isHeaderVisible, value ); }
        }

        public static readonly DependencyProperty isHeaderVisible = DependencyProperty.Register(
            "IsHeaderVisible",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection )
        );
        #endregion

        #region IsEnabledLocal
        /// <summary>
        /// Starts as false and is set from the isEnabled of the most recent LOCAL-mode item.
        /// HandleIncomingData uses it to leave LOCAL mode when that mode is disabled.
        /// </summary>
        public bool IsEnabledLocal
        {
            get { return (bool)GetValue( isEnabledLocal ); }
            set { SetValue( isEnabledLocal, value ); }
        }

        public static readonly DependencyProperty isEnabledLocal = DependencyProperty.Register(
            "IsEnabledLocal",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection )
        );
        #endregion

        #region IsEnabledGlobal
        /// <summary>
        /// Counterpart of IsEnabledLocal for GLOBAL-mode items. It starts false and can force a
        /// switch back to LOCAL in HandleIncomingData.
        /// </summary>
        public bool IsEnabledGlobal
        {
            get { return (bool)GetValue( isEnabledGlobal ); }
            set { SetValue( isEnabledGlobal, value ); }
        }

        public static readonly DependencyProperty isEnabledGlobal = DependencyProperty.Register(
            "IsEnabledGlobal",
            typeof( bool ),
            typeof( SiCSidePanelViewSelection )
        );
        #endregion

        #region ActiveViewMode
        /// <summary>
        /// Defaults to LOCAL. Every posted selection message carries this value. It is changed by
        /// MakeLocalActive/MakeGlobalActive and by HandleIncomingData, and UpdateVisualStates maps
        /// it to the LocalActive or GlobalActive element state.
        /// </summary>
        public SiEViewOptionsMode ActiveViewMode
        {
            get { return (SiEViewOptionsMode)GetValue( activeViewMode ); }
            set { SetValue( activeViewMode, value ); }
        }

        public static readonly DependencyProperty activeViewMode = DependencyProperty.Register(
            "ActiveViewMode",
            typeof( SiEViewOptionsMode ),
            typeof( SiCSidePanelViewSelection ),
            new PropertyMetadata( SiEViewOptionsMode.LOCAL )
        );
        #endregion


        #region ActiveViewTypeLocal
        /// <summary>
        /// Holds m_eViewOptionsType from the most recent LOCAL-mode item info.
        /// </summary>
        public SiEViewOptionsType ActiveViewTypeLocal
        {
            get { return (SiEViewOptionsType)GetValue( activeViewTypeLocal ); }
            set { SetValue( activeViewTypeLocal, value ); }
        }

        public static readonly DependencyProperty activeViewTypeLocal = DependencyProperty.Register(
            "ActiveViewTypeLocal",
            typeof( SiEViewOptionsType ),
            typeof( SiCSidePanelViewSelection )
        );
        #endregion

        #region ActiveViewTypeGlobal
        /// <summary>
        /// Holds m_eViewOptionsType from the most recent GLOBAL-mode item info.
        /// </summary>
        public SiEViewOptionsType ActiveViewTypeGlobal
        {
            get { return (SiEViewOptionsType)GetValue( activeViewTypeGlobal ); }
            set { SetValue( activeViewTypeGlobal, value ); }
        }

        public static readonly DependencyProperty activeViewTypeGlobal = DependencyProperty.Register(
            "ActiveViewTypeGlobal",
            typeof( SiEViewOptionsType ),
            typeof( SiCSidePanelViewSelection )
        );
        #endregion

        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// The slide bar is only created here. It is attached to ZoomIcon and subscribed in Loaded,
        /// so each load/unload cycle attaches and detaches it exactly once.
        /// </summary>
        public SiCSidePanelViewSelection()
        {
            InitializeComponent();

            _slideBar = new SiCSlideBar { SlideBarDirection = SiESlideBarDirection.Descending };

            // A control can be loaded and unloaded several times, so every handler is attached in
            // ViewSelectionControlLoaded and removed in ViewSelectionControlUnLoaded rather than
            // here.
            Loaded += ViewSelectionControlLoaded;
            Unloaded += ViewSelectionControlUnLoaded;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// True once a selection or slide message has been posted since the main bubble last became
        /// visible. MainBubble_IsVisibleChanged resets it on show.
        /// </summary>
        public Boolean IsChanged()
        {
            return _anythingDone;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Mirrors ViewSelectionControlLoaded step by step, so a later Loaded can attach everything
        /// again without duplicate subscriptions.
        /// </summary>
        void ViewSelectionControlUnLoaded(object sender, RoutedEventArgs e)
        {
            _slideBar.Unload();
            _slideBar.SlideBarValueChanged -= SlideBarValueChanged;

            ZoomIcon.PreviewMouseLeftButtonDown -= ZoomIcon_OnPreviewMouseLeftButtonDown;
            ZoomIcon.PreviewMouseMove -= ZoomIcon_OnPreviewMouseMove;
            ZoomIcon.PreviewMouseLeftButtonUp -= ZoomIcon_OnPreviewMouseLeftButtonUp;

            // A new helper is created on every load, so this one is unsubscribed and dropped
            // rather than kept for reuse.
            _doubleClickHelper.DoubleClick -= _doubleClickHelper_DoubleClick;
            _doubleClickHelper = null;

            IsEnabledChanged -= SiCSidePanelViewSelection_IsEnabledChanged;
            MainBubble.IsVisibleChanged -= MainBubble_IsVisibleChanged;
        }

        /// <summary>
        /// Attaches the slide bar to ZoomIcon, the mouse handlers, the double-click helper, and the
        /// enabled/visibility listeners. All of these need the named template elements to exist.
        /// </summary>
        void ViewSelectionControlLoaded(object sender, RoutedEventArgs e)
        {
            _slideBar.Load( ZoomIcon );
            _slideBar.SlideBarValueChanged += SlideBarValueChanged;

            // Preview (tunneling) events reach these handlers before bubbling handlers on
            // ZoomIcon, so sliding mode is entered and left on every press and release of the
            // icon.
            ZoomIcon.PreviewMouseLeftButtonDown += ZoomIcon_OnPreviewMouseLeftButtonDown;
            ZoomIcon.PreviewMouseMove += ZoomIcon_OnPreviewMouseMove;
            ZoomIcon.PreviewMouseLeftButtonUp += ZoomIcon_OnPreviewMouseLeftButtonUp;

            // A double click on the zoom icon is turned into a CENTER selection.
            _doubleClickHelper = new SiCDoubleClickHelper( ZoomIcon );
            _doubleClickHelper.DoubleClick += _doubleClickHelper_DoubleClick;

            IsEnabledChanged += SiCSidePanelViewSelection_IsEnabledChanged;
            MainBubble.IsVisibleChanged += MainBubble_IsVisibleChanged;
        }

        /// <summary>
        /// Switching IsEnabled re-evaluates the Normal/Disabled state group with transitions.
        /// </summary>
        void SiCSidePanelViewSelection_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualStates( true );
        }

        /// <summary>
        /// Showing the bubble starts a fresh change-tracking period. Hiding it ends any slide and
        /// refreshes the states without transitions, so the next show does not animate from a stale
        /// state.
        /// </summary>
        void MainBubble_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is the boxed bool. If it is anything else, the cast yields null and neither
            // branch runs.
            bool? bValue = e.NewValue as bool?;
            if(bValue.HasValue && bValue.Value)
            {   
                _anythingDone = false;
            }
            else if( bValue.HasValue && !bValue.Value )
            {
                IsSlidingActive = false;
                UpdateVisualStates( false );
            }
        }

        /// <summary>
        /// CENTER has no active element state in ActivateViewOption, so this double click only
        /// posts the message.
        /// </summary>
        void _doubleClickHelper_DoubleClick(object sender, SiCMouseButtonEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.CENTER );
        }

        #region SiISelectionList
        /// <summary>
        /// The key is not kept in a field. It is stored and read through SiCSelectionListManager
        /// against this control, and the message builders read it the same way.
        /// </summary>
        public SiCSelectionListKey GuiElementKey
        {
            get { return SiCSelectionListManager.GetSelectionListKey( this ); }
            set { SiCSelectionListManager.SetSelectionListKey( this, value ); }
        }

        /// <summary>
        /// Info objects that are not SiSViewOptionsItemInfo are ignored silently. Otherwise the
        /// item is stored, its shortcut is (re)registered, and then its state is applied to the
        /// control, in that order.
        /// </summary>
        public void AddItem(VelleVan.Consts.SiSListItemInfoBase info)
        {
            VelleVan.Consts.SiSViewOptionsItemInfo itemInfo = info as VelleVan.Consts.SiSViewOptionsItemInfo;
            if (itemInfo == null)
            {
                return;
            }

            _model.AddItem( itemInfo );
            // AttachShortcut replaces any command already held for this type, so adding the same
            // type twice still leaves one registration.
            AttachShortcut( itemInfo.m_eViewOptionsItemType );

            HandleIncomingData( itemInfo );
        }

        /// <summary>
        /// Each element is cast directly. An element that is not SiSListItemInfoBase throws
        /// InvalidCastException, while a base-type element of another kind is skipped by AddItem. A
        /// null list throws when foreach starts.
        /// </summary>
        public void AddRange(System.Collections.IList list)
        {
            foreach( var singleListItem in list)
            {
                AddItem( (VelleVan.Consts.SiSListItemInfoBase)singleListItem );
            }
        }

        /// <summary>
        /// Returns the model's result. The shortcut and the visual and enable state are applied
        /// even when the model reports false.
        /// </summary>
        public bool UpdateItem(VelleVan.Consts.SiSListItemInfoBase info)
        {
            VelleVan.Consts.SiSViewOptionsItemInfo itemInfo = info as VelleVan.Consts.SiSViewOptionsItemInfo;
            if( itemInfo == null )
            {
                return false;
            }

            bool bRet = _model.UpdateItem( itemInfo );
            AttachShortcut( itemInfo.m_eViewOptionsItemType );

            HandleIncomingData( itemInfo );

            return bRet;
        }

        /// <summary>
        /// Unregisters the shortcut before removing from the model. Enable flags and visual states
        /// are left as they were.
        /// </summary>
        public bool RemoveItem(VelleVan.Consts.SiSListItemInfoBase info)
        {
            VelleVan.Consts.SiSViewOptionsItemInfo itemInfo = info as VelleVan.Consts.SiSViewOptionsItemInfo;
            if( itemInfo == null )
            {
                return false;
            }
            DetachShortcut( itemInfo.m_eViewOptionsItemType );

            return _model.RemoveItem( itemInfo );
        }

        /// <summary>
        /// Resets the list: every registered shortcut is released, the model is emptied and the
        /// list is marked invisible.
        /// </summary>
        public void ClearItems()
        {
            // The keys are copied first because DetachShortcut removes entries from _dictCommands,
            // and changing a Dictionary while enumerating its Keys throws.
            foreach( var type in new List<SiEViewOptionsItemType>( _dictCommands.Keys ) )
            {
                DetachShortcut( type );
            }
            _model.ClearItems();
            ( (SiISelectionList<SiSListItemInfoBase, SiESelectionListType>)this ).IsVisible = false;
        }
        #endregion
        #region SelectionListType
        /// <summary>
        /// Defaults to UNKOWN. The registered change callback has an empty body.
        /// </summary>
        public SiESelectionListType SelectionListType
        {
            get { return (SiESelectionListType)GetValue(SelectionListTypeProperty); }
            set { SetValue(SelectionListTypeProperty, value); }
        }

        public static readonly DependencyProperty SelectionListTypeProperty = DependencyProperty.Register(
             "SelectionListType",
             typeof(SiESelectionListType),
             typeof(SiCSidePanelViewSelection),
             new FrameworkPropertyMetadata(SiESelectionListType.UNKOWN, SelectionListTypePropertyChanged)
        );

        private static void SelectionListTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        #endregion
        #region ContainerType
        public Type ContainerType { get { return null; } }
        #endregion
        #region IsVisible
        /// <summary>
        /// Implemented explicitly because UIElement already has a read-only IsVisible. This value
        /// is separate from WPF visibility, lives in _isVisible and raises PropertyChanged on every
        /// set, even when unchanged.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<VelleVan.Consts.SiSListItemInfoBase, VelleVan.Consts.SiESelectionListType>.IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                OnPropertyChanged( new PropertyChangedEventArgs( "IsVisible" ) );
            }
        }
        #endregion
        #region IsEnabled
        /// <summary>
        /// Set-only. It forwards to UIElement.IsEnabled, which raises IsEnabledChanged and so
        /// updates the visual states while the control is loaded.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled { set { this.IsEnabled = value; } }
        #endregion
        #region ShowOnCrystalLayer
        /// <summary>
        /// Delegates to the model.
        /// </summary>
        public bool ShowOnCrystalLayer() 
        {
            return _model.ShowOnCrystalLayer();
        }
        #endregion
        #region GetSelectedItem
        /// <summary>
        /// Delegates to the model.
        /// </summary>
        public object GetSelectedItem() { return _model.GetSelectedItem(); }
        #endregion

        #region ItemControl
        public UIElement ItemControl { get { return this; } }
        #endregion

        #region Shortcuts
        /// <summary>
        /// One relay command per item type that the shortcut manager accepted. Entries are added
        /// only on successful registration, so DetachShortcut unregisters only what was actually
        /// registered.
        /// </summary>
        private Dictionary<SiEViewOptionsItemType, SiCRelayCommand> _dictCommands = new Dictionary<SiEViewOptionsItemType, SiCRelayCommand>();

        /// <summary>
        /// Any command already held for the type is detached first, so the Add below cannot hit a
        /// duplicate key.
        /// </summary>
        private void AttachShortcut(SiEViewOptionsItemType type)
        {
            if( _dictCommands.ContainsKey( type ) )
            {
                DetachShortcut( type );
            }

            // The lambdas capture the type. Executing posts a selection for it, and CanExecute
            // reads the matching IsEnabled flag, which is always false for SLIDE and INVALID.
            var newCommand = new SiCRelayCommand( ( param ) => DoSelectViewOption( type ), (param) => CanDoSelectViewSelection( type ) );
            // If registration fails, the command is not stored and the type keeps no shortcut.
            if( SiCShortcutManager.Instance.RegisterShortcut( type, newCommand ) )
            {
                _dictCommands.Add( type, newCommand );
            }
        }

        private void DetachShortcut(SiEViewOptionsItemType type)
        {
            if( _dictCommands.ContainsKey( type ) )
            {
                SiCShortcutManager.Instance.UnregisterShortcut( type, _dictCommands[type] );
                _dictCommands.Remove( type );
            }
        }
        #endregion

        public bool IsListVisible { get; private set; }

        /// <summary>
        /// Restores Visible and clears the flag only when _wasHidden is set. Otherwise the call
        /// does nothing.
        /// </summary>
        public void UnhideItems()
        {
            if (_wasHidden)
            {
                Visibility = Visibility.Visible;
                _wasHidden = false;
            }
        }

        #endregion

        #region Private members

        private bool _wasHidden;
        /// <summary>
        /// Read by UpdateVisualStates to choose the MouseOver state.
        /// </summary>
        private bool _isMouseOver;

        /// <summary>
        /// Reset when MainBubble becomes visible and set after each posted message. IsChanged
        /// returns it.
        /// </summary>
        Boolean _anythingDone = false;

        private SiCSidePanelViewSelectionModel _model = new SiCSidePanelViewSelectionModel();

        private SiCDoubleClickHelper _doubleClickHelper;

        #region SlideBar Stuff
        SiCSlideBar _slideBar;

        /// <summary>
        /// Set when the slide bar reports a MIN or MAX manipulation and cleared on the next mouse
        /// release over the icon.
        /// </summary>
        bool _slideWasActive = false;
        /// <summary>
        /// The width/height ratio of ZoomBorder, computed while the field is still zero (the first
        /// SetSlideRectange call) and reused afterwards so the border keeps its proportions.
        /// </summary>
        double _aspectRatioZoomBorder = 0.0f;
        /// <summary>
        /// The last valid range from a SLIDE item. A mouse press resizes the zoom border from it
        /// before any slide value arrives.
        /// </summary>
        SiSRangeInfo _rangeInfo = null;
        private Point _mouseDownPosition;

        /// <summary>
        /// Pressing the zoom icon enters sliding mode, which UpdateVisualStates shows as the
        /// "Slider" state.
        /// </summary>
        protected void ZoomIcon_OnPreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
        {
            base.OnPreviewMouseLeftButtonDown( e );

            _mouseDownPosition = e.GetPosition( this );
            IsSlidingActive = true;
            // No range has arrived yet, so the border keeps its current size.
            if (_rangeInfo != null)
            {
                SetSlideRectange( _rangeInfo );
            }

            UpdateVisualStates( true );
        }

        protected void ZoomIcon_OnPreviewMouseMove( object sender, MouseEventArgs e )
        {
            base.OnPreviewMouseMove( e );

            UpdateVisualStates( true );
        }

        /// <summary>
        /// Releasing ends sliding mode and returns the control to the "ViewSelection" state.
        /// </summary>
        protected void ZoomIcon_OnPreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
        {
            base.OnPreviewMouseLeftButtonUp( e );

            if( _slideWasActive )
            {
                _slideWasActive = false;
            }

            // Resets the stored press position to (0,0).
            _mouseDownPosition = new Point();
            IsSlidingActive = false;
            UpdateVisualStates( true );
        }

        protected bool IsSlidingActive { get; set; }

        /// <summary>
        /// Each value change from the slide bar resizes the zoom border and posts its own SLIDE
        /// message with the range and the current mode. A drag therefore posts one message per
        /// reported change.
        /// </summary>
        private void SlideBarValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            // Only MIN or MAX manipulations mark the slide as active. Other kinds only resize and
            // post.
            if (e.Info.m_eRangeManipulation == SiERangeManipulation.MAX ||
                e.Info.m_eRangeManipulation == SiERangeManipulation.MIN)
            {
                _slideWasActive = true;
            }

            SetSlideRectange( e.Info );

            VelleVan.Consts.SiSMessageWFASelectionListData messageData = new VelleVan.Consts.SiSMessageWFASelectionListData();
            messageData.selectionListKey = SiCommonGUI.Controls.SelectionList.SiCSelectionListManager.GetSelectionListKey( this );
            VelleVan.Consts.SiSViewOptionsItemInfo selectedItem = new VelleVan.Consts.SiSViewOptionsItemInfo() { m_eViewOptionsItemType = SiEViewOptionsItemType.SLIDE, m_rangeInfo = e.Info, m_eViewOptionsMode = ActiveViewMode };
            messageData.m_ViewOptionsItemInfo = selectedItem;

            new VelleVan.SiCAPIMessageWFASelectionListLevel2( messageData ).Post();

            // This target list lacks the TOOTH_CROWNCOLOR_* targets and TOOTH_VIEWERS_2D that
            // DoSelectViewOption handles, so slider changes never record those targets as clicked.
            switch( SiCommonGUI.Controls.SelectionList.SiCSelectionListManager.GetSelectionListKey( this ).GetTarget() )
            {
                case SiESelectionTarget.STAGES_3D:
                case SiESelectionTarget.STAGES_CROWNCOLOR:
                case SiESelectionTarget.STAGES_ERRORMAP:
                case SiESelectionTarget.STAGES_CERECGUIDE:
                case SiESelectionTarget.TOOTH_VIEWERS_3D:
                case SiESelectionTarget.TOOTH_ERRORMAP:
                case SiESelectionTarget.INTERPROXIMAL_ERRORMAP:
                case SiESelectionTarget.INTERPROXIMAL_COMPARISON:
                case SiESelectionTarget.INTEROCCLUSAL_ALIGN:
                    SiCSidePanelManager.Instance.ClickedTargetItem = SiCSelectionListManager.GetSelectionListKey( this ).GetTarget();
                    break;
                default:
                    //do nothing
                    break;
            }

            _anythingDone = true;
        }

        /// <summary>
        /// Maps m_dValue linearly onto a width between ZoomMin and ZoomMax and derives the height
        /// from the cached aspect ratio. Example: ZoomMin 20 and ZoomMax 60 wide, range 0..10,
        /// value 5, ratio 2 gives iWDiff (int)(40/10*5)=20, w=40, h=20. The value is scaled as
        /// given, not offset by m_dMinimum.
        /// </summary>
        void SetSlideRectange(VelleVan.Consts.SiSRangeInfo rangeInfo)
        {
            if (_aspectRatioZoomBorder == 0.0f)
            {
                _aspectRatioZoomBorder = ZoomBorder.ActualWidth / ZoomBorder.ActualHeight;
            }

            var totalDiffWidth = ZoomMax.ActualWidth - ZoomMin.ActualWidth;

            var fRange = rangeInfo.m_dMaximum - rangeInfo.m_dMinimum;
            // An empty range (maximum equal to minimum) is treated as a span of 1 so the division
            // is defined. The step then becomes totalDiffWidth times the value.
            if(fRange == 0.0f) { fRange = 1.0f; }

            int iWDiff = (int)(totalDiffWidth / fRange * rangeInfo.m_dValue);

            int w = (int)(ZoomMin.ActualWidth + iWDiff);
            int h = (int)(w / _aspectRatioZoomBorder);

            // The border is resized only when both the new width and the new height differ from
            // the current Width and Height by more than 2 pixels. Otherwise it keeps its size.
            if (Math.Abs(w - (int)ZoomBorder.Width) > 2)
            {
                if (Math.Abs(h - (int)ZoomBorder.Height) > 2)
                {
                    ZoomBorder.Height = h;
                    ZoomBorder.Width = w;
                }
            }
        }
        #endregion

        /// <summary>
        /// Shared path for option buttons, shortcut commands and the zoom double click. It posts a
        /// message with the item type and current mode, records the clicked target for the listed
        /// targets, and marks the control as changed. It checks no IsEnabled flag itself.
        /// </summary>
        void DoSelectViewOption(SiEViewOptionsItemType viewType)
        {
            VelleVan.Consts.SiSMessageWFASelectionListData messageData = new VelleVan.Consts.SiSMessageWFASelectionListData();
            messageData.selectionListKey = SiCommonGUI.Controls.SelectionList.SiCSelectionListManager.GetSelectionListKey( this );

            // Unlike the slide message, no range info is attached here.
            VelleVan.Consts.SiSViewOptionsItemInfo selectedItem = new VelleVan.Consts.SiSViewOptionsItemInfo() { m_eViewOptionsItemType = viewType, m_eViewOptionsMode = ActiveViewMode};

            messageData.m_ViewOptionsItemInfo = selectedItem;

            new VelleVan.SiCAPIMessageWFASelectionListLevel2( messageData ).Post();

            // Only these targets update ClickedTargetItem. Any other target posts the message
            // without touching the side panel manager.
            switch (SiCommonGUI.Controls.SelectionList.SiCSelectionListManager.GetSelectionListKey(this).GetTarget())
            {
                case SiESelectionTarget.STAGES_3D:
                case SiESelectionTarget.STAGES_CROWNCOLOR:
                case SiESelectionTarget.STAGES_ERRORMAP:
                case SiESelectionTarget.STAGES_CERECGUIDE:
                case SiESelectionTarget.TOOTH_CROWNCOLOR_DESIGN:
                case SiESelectionTarget.TOOTH_CROWNCOLOR_FULLCONTOUR:
                case SiESelectionTarget.TOOTH_CROWNCOLOR_OVERVIEW:
                case SiESelectionTarget.TOOTH_CROWNCOLOR_POSTERIOR:
                case SiESelectionTarget.TOOTH_VIEWERS_2D:
                case SiESelectionTarget.TOOTH_VIEWERS_3D:
                case SiESelectionTarget.TOOTH_ERRORMAP:
                case SiESelectionTarget.INTERPROXIMAL_ERRORMAP:
                case SiESelectionTarget.INTERPROXIMAL_COMPARISON:
                case SiESelectionTarget.INTEROCCLUSAL_ALIGN:
                    SiCSidePanelManager.Instance.ClickedTargetItem = SiCSelectionListManager.GetSelectionListKey( this ).GetTarget();
                    break;
                default:
                    //do nothing
                    break;
            }

            _anythingDone = true;
        }

        #region Events
        /// <summary>
        /// Each option handler posts a selection for its fixed item type through
        /// DoSelectViewOption.
        /// </summary>
        void MakeOcclusalActive(object sender, RoutedEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.OCCLUSAL );
        }

        void MakeLingualActive(object sender, RoutedEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.LINGUAL );
        }

        void MakeMesialActive(object sender, RoutedEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.MESIAL );
        }

        void MakeCervicalActive(object sender, RoutedEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.CERVICAL );
        }

        void MakeDistalActive(object sender, RoutedEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.DISTAL );
        }

        void MakeBuccalActive(object sender, RoutedEventArgs e)
        {
            DoSelectViewOption( SiEViewOptionsItemType.BUCCAL );
        }

        void MakeZoomActive(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Changes only the mode and its element state. No message is posted, but the next
        /// selection or slide message carries the new mode.
        /// </summary>
        void MakeLocalActive(object sender, RoutedEventArgs e)
        {
            ActiveViewMode = SiEViewOptionsMode.LOCAL;
            VisualStateManager.GoToElementState( LayoutRoot, "LocalActive", true );
        }

        /// <summary>
        /// Same as MakeLocalActive, for GLOBAL mode.
        /// </summary>
        void MakeGlobalActive(object sender, RoutedEventArgs e)
        {
            ActiveViewMode = SiEViewOptionsMode.GLOBAL;
            VisualStateManager.GoToElementState( LayoutRoot, "GlobalActive", true );
        }


        /// <summary>
        /// Hover handlers come in pairs that switch LayoutRoot between an option's Hover and
        /// Default element states.
        /// </summary>
        void StartOcclusalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "OcclusalHover", true );
        }

        void EndOcclusalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "OcclusalDefault", true );
        }

        void StartLingualHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "LingualHover", true );
        }

        void EndLingualHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "LingualDefault", true );
        }

        void StartMesialHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "MesialHover", true );
        }

        void EndMesialHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "MesialDefault", true );
        }

        void StartCervicalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "CervicalHover", true );
        }

        void EndCervicalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "CervicalDefault", true );
        }

        void StartBuccalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "BuccalHover", true );
        }

        void EndBuccalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "BuccalDefault", true );
        }

        void StartDistalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "DistalHover", true );
        }

        void EndDistalHover(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "DistalDefault", true );
        }

        /// <summary>
        /// Clears every active option highlight by switching to the "NothingActive" element state.
        /// </summary>
        void RemoveActive(object sender, MouseButtonEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "NothingActive", true );
        }

        /// <summary>
        /// ShowZoom and HideZoom toggle the zoom icon's element state on LayoutRoot.
        /// </summary>
        void ShowZoom(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "ZoomIconShow", true );
        }

        void HideZoom(object sender, MouseEventArgs e)
        {
            VisualStateManager.GoToElementState( LayoutRoot, "ZoomIconHide", true );
        }

        #endregion

        /// <summary>
        /// Applies one item info to the control. The option highlight and enable flag treat a null
        /// isSelected or isEnabled as false. For LOCAL or GLOBAL mode items, isVisible, isEnabled
        /// and isSelected must have values, because .Value throws InvalidOperationException on
        /// null.
        /// </summary>
        void HandleIncomingData(VelleVan.Consts.SiSViewOptionsItemInfo info)
        {
            ActivateViewOption( info.m_eViewOptionsItemType, info.isSelected.GetValueOrDefault() && info.isSelected.HasValue );
            EnabledViewOptions( info.m_eViewOptionsItemType, info.isEnabled.GetValueOrDefault() && info.isEnabled.HasValue );

            // Example: a LOCAL item with isSelected false and isEnabled false, while LOCAL is
            // active and the global view is visible, switches ActiveViewMode to GLOBAL.
            if( info.m_eViewOptionsMode == SiEViewOptionsMode.LOCAL )
            {
                _isLocalViewVisible = info.isVisible.Value;
                IsEnabledLocal = info.isEnabled.Value;
                ActiveViewTypeLocal = info.m_eViewOptionsType;
                if( info.isSelected.Value )
                {
                    ActiveViewMode = SiEViewOptionsMode.LOCAL;
                }

                if (ActiveViewMode == SiEViewOptionsMode.LOCAL && !IsEnabledLocal && _isGlobalViewVisible)
                {
                    ActiveViewMode = SiEViewOptionsMode.GLOBAL;
                }
            }

            // Mirrors the LOCAL branch. A disabled active GLOBAL mode falls back to LOCAL when the
            // local view is visible.
            if (info.m_eViewOptionsMode == SiEViewOptionsMode.GLOBAL)
            {
                _isGlobalViewVisible = info.isVisible.Value;
                IsEnabledGlobal = info.isEnabled.Value;
                ActiveViewTypeGlobal = info.m_eViewOptionsType;
                if( info.isSelected.Value )
                {
                    ActiveViewMode = SiEViewOptionsMode.GLOBAL;
                }

                if (ActiveViewMode == SiEViewOptionsMode.GLOBAL && !IsEnabledGlobal && _isLocalViewVisible)
                {
                    ActiveViewMode = SiEViewOptionsMode.LOCAL;
                }

            }

            // The header appears only when both the local and the global view have been reported
            // visible.
            IsHeaderVisible = _isGlobalViewVisible && _isLocalViewVisible ? true : false;

            // The slider enable flag changes only when m_hasSlider has a value. The stored range
            // and the slide bar setup change only when the range is valid.
            if (info.m_eViewOptionsItemType == SiEViewOptionsItemType.SLIDE)
            {
                if (info.m_hasSlider.HasValue)
                {
                    _slideBar.IsEnabled = info.m_hasSlider.Value;
                }
                if (info.m_rangeInfo.IsValid())
                {
                    _slideBar.SetupSlideBar( info.m_rangeInfo );
                    _rangeInfo = info.m_rangeInfo;
                }
            }

            // A shown-bubble request selects the view options group in the side panel manager.
            // When m_tsShowBubble has a value, isEnabled is read with .Value and must not be null.
            if (info.m_tsShowBubble.HasValue && info.isEnabled.Value && info.m_tsShowBubble.Value)
            {
                var sidePanelManager = SiCommonGUI.Controls.SidePanel.Manager.SiCSidePanelManager.Instance;
                sidePanelManager.DoGroupSelection(Models.SiEGroupButton.ViewOptions);
            }

            // Incoming data refreshes the states without transitions.
            UpdateVisualStates(false);
        }

        /// <summary>
        /// Maps an item type to its IsEnabled flag. INVALID and SLIDE change nothing, and a value
        /// outside the known cases throws ArgumentOutOfRangeException.
        /// </summary>
        private void EnabledViewOptions( SiEViewOptionsItemType viewType, bool enabled )
        {
            switch (viewType)
            {
                case SiEViewOptionsItemType.INVALID:
                    break;
                case SiEViewOptionsItemType.BUCCAL:
                    IsEnabledBuccal = enabled;
                    break;
                case SiEViewOptionsItemType.MESIAL:
                    IsEnabledMesial = enabled;
                    break;
                case SiEViewOptionsItemType.DISTAL:
                    IsEnabledDistal = enabled;
                    break;
                case SiEViewOptionsItemType.LINGUAL:
                    IsEnabledLingual = enabled;
                    break;
                case SiEViewOptionsItemType.CENTER:
                    IsEnabledCenter = enabled;
                    break;
                case SiEViewOptionsItemType.CERVICAL:
                    IsEnabledCervical = enabled;
                    break;
                case SiEViewOptionsItemType.OCCLUSAL:
                    IsEnabledOcclusal = enabled;
                    break;
                case SiEViewOptionsItemType.SLIDE:
                    //no value provided
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "viewType" );
            }
        }

        /// <summary>
        /// On activation, moves LayoutRoot to the option's active element state. CENTER and INVALID
        /// have none, and SLIDE shows the zoom icon. On deactivation, "NothingActive" is applied
        /// only if no model item is still selected.
        /// </summary>
        void ActivateViewOption(SiEViewOptionsItemType viewType, bool activate)
        {
            if (activate)
            {
                //start activation
                string strActive = string.Empty;

                switch (viewType)
                {
                    case SiEViewOptionsItemType.INVALID:
                        break;
                    case SiEViewOptionsItemType.BUCCAL:
                        strActive = "BuccalActive";
                        break;
                    case SiEViewOptionsItemType.MESIAL:
                        strActive = "MesialActive";
                        break;
                    case SiEViewOptionsItemType.DISTAL:
                        strActive = "DistalActive";
                        break;
                    case SiEViewOptionsItemType.LINGUAL:
                        strActive = "LingualActive";
                        break;
                    case SiEViewOptionsItemType.CENTER:
                        //no value provided
                        break;
                    case SiEViewOptionsItemType.CERVICAL:
                        strActive = "CervicalActive";
                        break;
                    case SiEViewOptionsItemType.OCCLUSAL:
                        strActive = "OcclusalActive";
                        break;
                    case SiEViewOptionsItemType.SLIDE:
                        strActive = "ZoomIconShow";
                        break;
                }

                // An empty name means the type has no active state, so nothing is changed.
                if (strActive != string.Empty)
                {
                    VisualStateManager.GoToElementState( LayoutRoot, strActive, true );
                }
            }
            else
            {
                //deactivation reset state based on other active items
                foreach (var itm in _model.Items)
                {
                    if (itm.IsSelected)
                    {
                        return; //at least one is still active
                    }
                }
                VisualStateManager.GoToElementState( LayoutRoot, "NothingActive", true );
            }
        }

        /// <summary>
        /// CanExecute for the shortcut commands. It returns the option's IsEnabled flag, false for
        /// INVALID and SLIDE, and throws for unknown values.
        /// </summary>
        private bool CanDoSelectViewSelection(SiEViewOptionsItemType viewType)
        {
            bool bRet = false;
            switch (viewType)
            {
                case SiEViewOptionsItemType.INVALID:
                    break;
                case SiEViewOptionsItemType.BUCCAL:
                    bRet = IsEnabledBuccal;
                    break;
                case SiEViewOptionsItemType.MESIAL:
                    bRet = IsEnabledMesial;
                    break;
                case SiEViewOptionsItemType.DISTAL:
                    bRet = IsEnabledDistal;
                    break;
                case SiEViewOptionsItemType.LINGUAL:
                    bRet = IsEnabledLingual;
                    break;
                case SiEViewOptionsItemType.CENTER:
                    bRet = IsEnabledCenter;
                    break;
                case SiEViewOptionsItemType.CERVICAL:
                    bRet = IsEnabledCervical;
                    break;
                case SiEViewOptionsItemType.OCCLUSAL:
                    bRet = IsEnabledOcclusal;
                    break;
                case SiEViewOptionsItemType.SLIDE:
                    //no value provided
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "viewType" );
            }
            return bRet;
        }

        

        /// <summary>
        /// Sets three state groups in turn. First Normal/Disabled/MouseOver on the control, with
        /// Disabled taking precedence; then LocalActive or GlobalActive on LayoutRoot; then Slider
        /// or ViewSelection from IsSlidingActive.
        /// </summary>
        void UpdateVisualStates(bool useTransitions)
        {
            //VisualState
            var state = "Normal";

            if ( !this.IsEnabled )
            {
                state = "Disabled";
            }
            else if ( _isMouseOver )
            {
                state = "MouseOver";
            }

            VisualStateManager.GoToState( this, state, useTransitions );

            // These element states always use transitions, whatever useTransitions is.
            if (ActiveViewMode == SiEViewOptionsMode.LOCAL)
            {
                VisualStateManager.GoToElementState( LayoutRoot, "LocalActive", true );
            }
            if (ActiveViewMode == SiEViewOptionsMode.GLOBAL)
            {
                VisualStateManager.GoToElementState( LayoutRoot, "GlobalActive", true );
            }
            
            state = IsSlidingActive ? "Slider" : "ViewSelection";
            VisualStateManager.GoToState( this, state, useTransitions );
        }

        /// <summary>
        /// Updated only from LOCAL/GLOBAL item infos. Together with _isGlobalViewVisible they
        /// decide header visibility and mode fallback.
        /// </summary>
        private bool _isLocalViewVisible;
        private bool _isGlobalViewVisible;
        /// <summary>
        /// Backing value of the explicit interface IsVisible, separate from UIElement visibility.
        /// </summary>
        private bool _isVisible;
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged when anyone is subscribed. In this class only the IsVisible
        /// setter calls it.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if( PropertyChanged != null ) PropertyChanged(this, e);
        }
        #endregion
    }
}
