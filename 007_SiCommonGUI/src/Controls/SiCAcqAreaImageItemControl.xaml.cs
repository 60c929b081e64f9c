/*
 * Shows one area as a WPF control: a stack of thumbnails, with the last entry of the sorted list
 * drawn in GUIDImage, plus visual states for selection, hover, drag-over, lock, immutability,
 * unmerged clusters, work indicator and mandatory pennants. Bound dependency properties drive it.
 * Each change callback either edits _thumbnailList (ThumbnailList draw, erase and update messages,
 * then sort and refresh) or re-runs one of the Update*State methods. Clicks and drops become
 * selection-list response messages through PostResponseMessage, which for an area-menu copy first
 * shows a Copy/Move step menu and sends only on confirmation. OnLoaded attaches the drag-drop,
 * mouse, model and timer handlers and OnUnloaded detaches them, while one static 3-second timer
 * pulses the mandatory storyboards of every loaded instance together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FenraNo;
using FenraNo.Base;
using FenraNo.DragDrop;
using FenraNo.Position;
using FenraNo.SelectionList;
using FenraNo.Trace;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Trace;
using SiCommonGUI.Controls.Acquire;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Controls.SelectionList.DockIconPresenter;
using SiCommonGUI.Controls.SelectionList.Thumbnail;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;

namespace SiCommonGUI.Controls
{
    public partial class SiCAcqAreaImageItemControl : UserControl, SiIDragDropTarget
    {
        #region Constructor
        public SiCAcqAreaImageItemControl()
        {
            InitializeComponent();
            // Binds IsDragAndDropEnabledGlobally to the DragAndDrop property of the thumbnail
            // drag-drop manager singleton. A change of that global switch then reaches
            // IsDragAndDropEnabledGloballyPropertyChanged, which recomputes whether this control
            // acts as a drag source.
            BindingOperations.SetBinding(this, IsDragAndDropEnabledGloballyProperty, new Binding("DragAndDrop") { Source = SiCThumbnailDragDropManager.Instance });

            // The static ItemDropped event and the shared timer are subscribed in OnLoaded and
            // removed in OnUnloaded. This keeps a control that has left the tree from being
            // reached through those static references.
            Loaded += (sender, e) => OnLoaded(e);
            Unloaded += (sender, e) => OnUnloaded(e);

            // TryFindResource returns null when a key is not found. TimerChangeTimeout therefore
            // checks both storyboard fields for null before calling Begin.
            _mandatoryOn = (Storyboard)TryFindResource("MandatoryStoryboard");
            _mandatoryOff = (Storyboard)TryFindResource("MandatoryOffStoryboard");

        }
        #endregion Konstruktor


        #region Variables
        /// <summary>
        /// Thumbnail entries of this area, re-sorted with
        /// SiCDockBarThumbnailInformationSortComparer after each ThumbnailList message.
        /// RefreshThumbnailStack shows the last element, and an empty list is what makes an
        /// obligatory area count as still missing.
        /// </summary>
        private readonly List<SiCDockBarThumbnailInformation> _thumbnailList = new List<SiCDockBarThumbnailInformation>();
        /// <summary>
        /// The entry currently drawn in GUIDImage, or null when the stack is empty; UpdateImage
        /// reads it.
        /// </summary>
        private SiCDockBarThumbnailInformation _imageInformation;
        /// <summary>
        /// Static, so the Copy/Move step menu is shared by all instances. A new area-menu request
        /// deletes any open one first, and the confirmed handler clears the field after a button is
        /// pressed.
        /// </summary>
        private static SiCUserRequestStepMenuAdapter _currentUserRequestStepMenuAdapter;
        /// <summary>
        /// Filled lazily by ValidateCommonMainWindow and reused afterwards.
        /// </summary>
        private SiCCommonMainWindow _commonMainWindow;

        /// <summary>
        /// Last computed selection state. UpdateActivationState compares against it so
        /// BringIntoView runs only when the control changes into Active, not on every repaint while
        /// it stays selected.
        /// </summary>
        private SiEToggleActivationStates _activeState;
        /// <summary>
        /// Hover and drag flags set by the mouse and drag handlers. In UpdateActivationState
        /// mouse-over takes precedence over drag-over.
        /// </summary>
        private bool _mouseOver = false;
        private bool _dragOver = false;
        /// <summary>
        /// Count of _thumbnailList taken at the last RefreshThumbnailStack.
        /// </summary>
        private int _thumbCount;

        /// <summary>
        /// Set by a main-window width change and cleared on the dispatcher after the 200 ms timer
        /// fires. While it is set, parentScroller_ScrollChanged may bring this control into view.
        /// </summary>
        private bool _mainWindowWidthChanged = false;
        /// <summary>
        /// Created on the first width change and reused afterwards; AutoReset is false, so each
        /// Start produces a single Elapsed.
        /// </summary>
        private System.Timers.Timer _timerMainWindowWidthChangeTimeout = null;
        /// <summary>
        /// Nearest ScrollViewer ancestor, looked up in OnLoaded; stays null when the control has
        /// none, and then no scroll handler is attached.
        /// </summary>
        private ScrollViewer parentScroller = null;

        /// <summary>
        /// Maps area types to the step-menu targets used for the UniqueId position anchor in
        /// DataAreaTypePropertyChanged. Types not listed fall back to SiEMenuTarget.All in
        /// TranslateAreaTypeToMenuTarget.
        /// </summary>
        Dictionary<ECAIAreaType, SiEMenuTarget> dictTypeToMenuTarget = new Dictionary<ECAIAreaType, SiEMenuTarget>() {
            {ECAIAreaType.Field_GAP, SiEMenuTarget.GapMenu},
            {ECAIAreaType.Field_GBA, SiEMenuTarget.GbaMenu},
            {ECAIAreaType.Field_GBA_2nd_Bite, SiEMenuTarget.GbaSecondBiteMenu},
            {ECAIAreaType.Field_GND, SiEMenuTarget.GroundMenu},
            {ECAIAreaType.Field_GOR, SiEMenuTarget.GorMenu},
            {ECAIAreaType.Field_GRA, SiEMenuTarget.GraMenu},
            {ECAIAreaType.Field_GRD, SiEMenuTarget.GrdMenu},
            {ECAIAreaType.Field_GVA, SiEMenuTarget.GvaMenu},
            {ECAIAreaType.Field_GVA2_Stitching, SiEMenuTarget.GvaSecondStitchingMenu},
            {ECAIAreaType.Field_Root_T1, SiEMenuTarget.RootTomo3Menu},
            {ECAIAreaType.Field_Root_T2, SiEMenuTarget.RootSimonUpMenu},
            {ECAIAreaType.Field_Root_T3, SiEMenuTarget.Front},
            {ECAIAreaType.Field_Micro_CT2, SiEMenuTarget.SecondMicroCTMenu},
            {ECAIAreaType.Field_RVG, SiEMenuTarget.RvgMenu}
        };
        #endregion Variablen


        #region DependencyProperties

        #region IsDragOverImageItem
        /// <summary>
        /// Reset to false on the target by the source control's DragDropHelper_ItemDropped after a
        /// copy drop.
        /// </summary>
        public bool IsDragOverImageItem
        {
            get { return (bool)GetValue(IsDragOverImageItemProperty); }
            set { SetValue(IsDragOverImageItemProperty, value); }
        }

        /// <summary>
        /// Defaults to false and has no change callback.
        /// </summary>
        public static readonly DependencyProperty IsDragOverImageItemProperty = DependencyProperty.Register("IsDragOverImageItem", typeof(bool), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(false));

        #endregion IsDragOverImageItem
        #region Threadsafe
        // Threadsafe
        // threadsafe Realisierung des Interfaces FenraNo.DragDrop.SiIDragDropTarget

        public virtual bool CanDrop(Object dragData)
        {
            // Decides whether dragged data may land on this area. An area view model is accepted
            // only when it allows copy/move and belongs to a different area. A thumbnail whose
            // ThumbnailArea is None is accepted only by its own area, and any other thumbnail only
            // by a different area. Everything else returns false.
            bool result = false;

            // The is test is false for null, so null drag data falls through to false.
            if (dragData is SiIDragableItemModel)   // Nur SIcommon Drag Daten erlaubt!!!
            {
                var acqInfo = dragData as SiCAcqAreaInfoViewModel;
                var thumb = dragData as SiCThumbnailInfoViewModel;
                if (acqInfo != null && ((SiIDragableItemModel)dragData).IsDragableCopyMove)
                {
                    var areaType = acqInfo.AreaType;
                    result = (areaType != DataAreaType);
                }
                else if (thumb != null)
                {
                    var thumbArea = thumb.ThumbnailArea;
                    var thumbAcqArea = thumb.AcqArea;
                    // Example: a thumbnail with AcqArea equal to DataAreaType and ThumbnailArea
                    // None gives true. The same thumbnail with any other ThumbnailArea gives
                    // false, since then only a different area accepts it.
                    if (thumbArea == ECAIThumbnailArea.None)
                    {
                        result = (thumbAcqArea == DataAreaType);
                    }
                    else
                    {
                        result = (thumbAcqArea != DataAreaType);
                    }
                }
            }
            return result;
        }


        // threadsafe Realisierung des Interfaces FenraNo.DragDrop.SiIDragDropTarget

        public void OnDragEnter()
        {
            // Sets the flag and then repaints with transitions, so the DragOver state shows unless
            // the mouse-over flag is also set.
            _dragOver = true;
            UpdateVisualStates(true);
        }


        // threadsafe Realisierung des Interfaces FenraNo.DragDrop.SiIDragDropTarget

        public void OnDragLeave()
        {
            // Clearing the flag lets UpdateActivationState fall back to MouseOver or Normal.
            _dragOver = false;
            UpdateVisualStates(true);
        }
        #endregion Threadsafe
       
        #region IsDragableDelete
        /// <summary>
        /// One of the two flags that enable dragging from this control. Dragging is on when the
        /// global switch is on and at least one of IsDragableDelete and IsDragableCopyMove is true.
        /// </summary>
        public bool IsDragableDelete
        {
            get { return (bool)GetValue(IsDragableDeleteProperty); }
            set { SetValue(IsDragableDeleteProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so a new control may be dragged for deletion unless a binding turns it
        /// off.
        /// </summary>
        public static readonly DependencyProperty IsDragableDeleteProperty = DependencyProperty.Register("IsDragableDelete", typeof(bool), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(true, IsDragableDeletePropertyChanged));
       
        private static void IsDragableDeletePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                bool isDragableDelete = (bool)args.NewValue;
                // Uses the new value together with the current global switch and
                // IsDragableCopyMove. Example: global on, copy/move off, delete changing to false
                // gives false, so the control stops being a drag source.
                SiCDragDropHelper.SetIsDragSource(target, target.IsDragAndDropEnabledGlobally && (target.IsDragableCopyMove || isDragableDelete));
            }
        }
        #endregion IsDragableDelete

        #region IsDragableCopyMove
        /// <summary>
        /// Second drag flag. CanDrop does not read it for this control; it reads the
        /// IsDragableCopyMove of the dragged view model instead.
        /// </summary>
        public bool IsDragableCopyMove
        {
            get { return (bool)GetValue(IsDragableCopyMoveProperty); }
            set { SetValue(IsDragableCopyMoveProperty, value); }
        }

        /// <summary>
        /// Defaults to true, like IsDragableDelete.
        /// </summary>
        public static readonly DependencyProperty IsDragableCopyMoveProperty = DependencyProperty.Register("IsDragableCopyMove", typeof(bool), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(true, IsDragableCopyMovePropertyChanged));

        private static void IsDragableCopyMovePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                bool isDragableCopyMove = (bool)args.NewValue;
                // Same drag-source formula as the delete callback, with the new copy/move value in
                // its place.
                SiCDragDropHelper.SetIsDragSource(target, target.IsDragAndDropEnabledGlobally && (isDragableCopyMove || target.IsDragableDelete));
            }
        }
        #endregion IsDragableCopyMove

        #region DataThumbnailBarActive
        /// <summary>
        /// Nullable switch for the bottom thumbnail bar transformation. A null value leaves
        /// TransformationEnabled as it is.
        /// </summary>
        public bool? DataThumbnailBarActive
        {
            get { return (bool?)GetValue(DataThumbnailBarActiveProperty); }
            set { SetValue(DataThumbnailBarActiveProperty, value); }
        }

        /// <summary>
        /// No default is given, so the value starts as null for bool?.
        /// </summary>
        public static readonly DependencyProperty DataThumbnailBarActiveProperty = DependencyProperty.Register("DataThumbnailBarActive", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(DataThumbnailBarActivePropertyChanged));

        private static void DataThumbnailBarActivePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                // Does nothing until the application main window exists.
                if (target.ValidateCommonMainWindow())
                {
                    var bottomExt = target._commonMainWindow.BackgroundExtensionBottomInstance;
                    // A null new value skips the assignment, but the check below still runs
                    // against the current TransformationEnabled.
                    if (args.NewValue != null)
                    {
                        bottomExt.TransformationEnabled = (bool)args.NewValue;
                    }
                    // When the bar is switched off while the bottom transformation is active, the
                    // window transformation is reset to None.
                    if (!bottomExt.TransformationEnabled && SiCUITransformationManager.Instance.GetActiveTransformation() == SiCUITransformationManager.SiEWindowTransformation.Bottom)
                    {
                        SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, false);
                    }
                }
            }
        }
        #endregion DataThumbnailBarActive

        #region UnmergedClusters
        /// <summary>
        /// Feeds only UpdateClusterNotificationState, where null counts as no unmerged clusters.
        /// </summary>
        public bool? UnmergedClusters
        {
            get { return (bool?)GetValue(UnmergedClustersProperty); }
            set { SetValue(UnmergedClustersProperty, value); }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty UnmergedClustersProperty = DependencyProperty.Register("UnmergedClusters", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(false, UnmergedClustersPropertyChanged));

        private static void UnmergedClustersPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                // Re-runs all visual states without transitions, since the cluster indicator also
                // depends on the lock, immutable and work-indicator values.
                target.UpdateVisualStates(false);
            }
        }
        #endregion UnmergedClusters

        #region DataIsLocked
        /// <summary>
        /// Locked flag; UpdateLockState shows the lock only while the work indicator is off.
        /// </summary>
        public bool? DataIsLocked
        {
            get { return (bool?)GetValue(DataIsLockedProperty); }
            set { SetValue(DataIsLockedProperty, value); }
        }

        /// <summary>
        /// Defaults to null.
        /// </summary>
        public static readonly DependencyProperty DataIsLockedProperty = DependencyProperty.Register("DataIsLocked", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(null, DataIsLockedPropertyChanged));

        private static void DataIsLockedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                // Switches between LockOn and LockOff without a transition.
                target.UpdateLockState(false);
            }
        }
        #endregion DataIsLocked

        #region DataIsImmutable

        /// <summary>
        /// Immutable flag, shown through the Visibility of the Immutable element rather than a
        /// visual state.
        /// </summary>
        public bool? DataIsImmutable
        {
            get { return (bool?)GetValue(DataIsImmutableProperty); }
            set { SetValue(DataIsImmutableProperty, value); }
        }

        /// <summary>
        /// Defaults to null.
        /// </summary>
        public static readonly DependencyProperty DataIsImmutableProperty = DependencyProperty.Register("DataIsImmutable", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(null, DataIsImmutablePropertyChanged));

        private static void DataIsImmutablePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                // Recomputes the Immutable element's visibility.
                target.UpdateImmutableState();
            }
        }

        #endregion DataIsImmutable

        #region DataIsSelected
        /// <summary>
        /// Selection flag. It controls the Active/Inactive icon states and whether the control
        /// follows main-window width changes.
        /// </summary>
        public bool? DataIsSelected
        {
            get { return (bool?)GetValue(DataIsSelectedProperty); }
            set { SetValue(DataIsSelectedProperty, value); }
        }

        /// <summary>
        /// Defaults to null; UpdateActivationState treats null as not selected.
        /// </summary>
        public static readonly DependencyProperty DataIsSelectedProperty = DependencyProperty.Register("DataIsSelected", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(null, DataIsSelectedPropertyChanged));
        
        private static void DataIsSelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {            
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                // Selecting attaches the window-size and scroll handlers and deselecting removes
                // them, so only selected controls react to width changes. WPF raises this callback
                // only when the value actually changes.
                if ((bool)args.NewValue)
                {
                    target.RegisterScrollViewerChanged();
                }
                else
                {
                    target.UnregisterScrollViewerChanged();
                }
                target.UpdateVisualStates(false);
            }
            
        }

        /// <summary>
        /// Attaches the width-change handler to the main window and the scroll handler to
        /// parentScroller. Either one is skipped when its object is missing.
        /// </summary>
        private void RegisterScrollViewerChanged()
        {
            // ValidateCommonMainWindow sets _commonMainWindow when the main window is available.
            if (ValidateCommonMainWindow())
            {
                _commonMainWindow.SizeChanged += new SizeChangedEventHandler(_commonMainWindow_SizeChanged);
            }
            if (parentScroller != null)
            {
                parentScroller.ScrollChanged += new ScrollChangedEventHandler(parentScroller_ScrollChanged);
            }
        }

        /// <summary>
        /// Removing with a new delegate instance works because delegates compare equal when target
        /// and method match. Each field is null-checked, so calling this when nothing was attached
        /// does nothing.
        /// </summary>
        private void UnregisterScrollViewerChanged()
        {
            if (_commonMainWindow != null)
            {
                _commonMainWindow.SizeChanged -= new SizeChangedEventHandler(_commonMainWindow_SizeChanged);
            }
            if (parentScroller != null)
            {
                parentScroller.ScrollChanged -= new ScrollChangedEventHandler(parentScroller_ScrollChanged);
            }
        }


        /// <summary>
        /// Only width changes count; a change of height alone leaves the flag untouched.
        /// </summary>
        private void _commonMainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                _mainWindowWidthChanged = true;
                // The timer is built once per control with a 200 ms interval and no auto-reset.
                // Its Elapsed handler clears the flag.
                if (_timerMainWindowWidthChangeTimeout == null)
                {
                    _timerMainWindowWidthChangeTimeout = new System.Timers.Timer(200);  // Start 200ms timeout to guarantee that main window width change is stable    
                    _timerMainWindowWidthChangeTimeout.AutoReset = false;
                    _timerMainWindowWidthChangeTimeout.Elapsed += new System.Timers.ElapsedEventHandler(OnMainWindowWidthChangeTimeout);
                }
                _timerMainWindowWidthChangeTimeout.Start();
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so clearing the flag is
        /// marshalled to this control's dispatcher.
        /// </summary>
        protected void OnMainWindowWidthChangeTimeout(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(MainWindowWidthChangeTimeout));
        }

        protected void MainWindowWidthChangeTimeout()
        {
            // From here on scroll changes no longer bring the control into view.
            _mainWindowWidthChanged = false;
        }

        private void parentScroller_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // as soon as selection is changed via mainwindow width change, the ImageStack is brought into view
            // only if the parent scrollviewer gets smaller
            if (_mainWindowWidthChanged)
            {
                // The scroll handler acts only while a width change is recent, so ordinary user
                // scrolling does not pull the selected control back into view.
                ScrollViewer svChanged = (sender as ScrollViewer);
                if (svChanged != null)
                {
                    // calculate relativ margin of the control
                    double margin = (this.TransformToAncestor(svChanged).Transform(new Point(0, 0)).X);
                    // if the control is out of viewport or the margin (caused by e.g. a scrollview in the parent scrollviewer) is smaller than the width of the control, bring the selected control into view
                    if (e.ViewportWidth < margin || margin < this.Width)
                    {
                        this.BringIntoView();
                    }
                }
            }
        }
        #endregion DataIsSelected

        #region DataAreaType
        /// <summary>
        /// Area identifier of this control. It is used as the drop-compatibility key, the
        /// work-indicator message filter and the destination sent in response messages.
        /// </summary>
        public ECAIAreaType DataAreaType
        {
            get { return (ECAIAreaType)GetValue(DataAreaTypeProperty); }
            set { SetValue(DataAreaTypeProperty, value); }
        }

        /// <summary>
        /// Defaults to ECAIAreaType.Undefined.
        /// </summary>
        public static readonly DependencyProperty DataAreaTypeProperty = DependencyProperty.Register("DataAreaType", typeof(ECAIAreaType), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(ECAIAreaType.Undefined, DataAreaTypePropertyChanged));

        private static void DataAreaTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                // Adds two position anchors to the control. The first is keyed by the area type's
                // name under SiEMenuTarget.All with kind AreaData. The second is keyed by the
                // mapped menu target with kind UniqueId and an empty string.
                var anchors = SiCPositionAnchor.GetPositionAnchors(target);
                anchors.Add(new SiCPositionAnchor(new SiCStepMenuPositionKey(SiEMenuTarget.All, SiEMenuTargetKind.AreaData, args.NewValue.ToString())));
                anchors.Add(new SiCPositionAnchor(new SiCStepMenuPositionKey(target.TranslateAreaTypeToMenuTarget((ECAIAreaType)args.NewValue), SiEMenuTargetKind.UniqueId, "")));
                // The automation id is the type name followed by the enum name, for example
                // SiCAcqAreaImageItemControlField_GAP for Field_GAP.
                AutomationProperties.SetAutomationId(target, target.GetType().Name + args.NewValue);
            }
        }
        #endregion DataAreaType

        #region DataIsObligatory
        /// <summary>
        /// Read by UpdateActivationState and TimerChangeTimeout. Null leaves the pennant state
        /// untouched and counts as not obligatory for the animation.
        /// </summary>
        public bool? DataIsObligatory
        {
            get { return (bool?)GetValue(DataIsObligatoryProperty); }
            set { SetValue(DataIsObligatoryProperty, value); }
        }

        /// <summary>
        /// Defaults to null and has no change callback; pennants are re-evaluated on the next
        /// UpdateVisualStates or timer tick.
        /// </summary>
        public static readonly DependencyProperty DataIsObligatoryProperty = DependencyProperty.Register("DataIsObligatory", typeof(bool?), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(null));
        #endregion DataIsObligatory

        #region ThumbnailList

        /// <summary>
        /// Each assignment carries one SiSThumbnailInfo message that is applied to _thumbnailList.
        /// A value WPF considers equal to the current one does not raise the callback.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("List der Thumbnail Infos")]
        public SiSThumbnailInfo ThumbnailList
        {
            get { return (SiSThumbnailInfo)GetValue(ThumbnailListProperty); }
            set { SetValue(ThumbnailListProperty, value); }
        }

        public static readonly DependencyProperty ThumbnailListProperty = DependencyProperty.Register("ThumbnailList", typeof(SiSThumbnailInfo), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(null, ThumbnailListPropertyChanged));

        private static void ThumbnailListPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var acqAreaCtrl = sender as SiCAcqAreaImageItemControl;

            if (acqAreaCtrl != null)
            {
                if(args.NewValue != null)
                {
                    // The callback works on the new message only. The old value is ignored, so
                    // nothing previously applied is undone.
                    SiSThumbnailInfo thumb = (SiSThumbnailInfo)args.NewValue;
                    if(thumb != null)
                    {
                        // Draw adds, erase removes by GUID, create does nothing, and update edits
                        // an existing entry or falls back to adding. Actions not listed change
                        // nothing but still lead to a sort and refresh.
                        switch (thumb.eMsgAction)
                        {
                            case SiEMessageAction.draw:
                            {
                                //set acquired thumbnail image
                                if(thumb.m_bNewThumbnailAvailable || !thumb.m_eThumbnailArea.Equals(ECAIThumbnailArea.Undefined))
                                {
                                    acqAreaCtrl.AddThumbnail(thumb);
                                }
                            }
                            break;
                            case SiEMessageAction.erase:
                            {
                                // Removes the first entry whose GUID matches; no matching entry
                                // leaves the list unchanged.
                                acqAreaCtrl.RemoveThumbnail(thumb);
                            }
                            break;
                            case SiEMessageAction.create:
                            {
                                // nothing
                            }
                            break;
                            case SiEMessageAction.update:
                            {
                                // UpdateThumbnail returns false for an unknown or unparsable GUID.
                                // The same add condition as for draw then applies.
                                if (!acqAreaCtrl.UpdateThumbnail(thumb))
                                {
                                    // thumbnail to updated cannot be found, therefore this shall be added as new thumbnail
                                    if (thumb.m_bNewThumbnailAvailable || !thumb.m_eThumbnailArea.Equals(ECAIThumbnailArea.Undefined))
                                    {
                                        acqAreaCtrl.AddThumbnail(thumb);
                                    }
                                }
                            }
                            break;
                        }
                        // Sorting and refreshing run after every action, including create, so
                        // GUIDImage and the pennant states follow the list.
                        acqAreaCtrl.SortThumbnails();
                        acqAreaCtrl.RefreshThumbnailStack();
                    }
                }
            }
        }
        #endregion ThumbnailList

        #region WorkindicatorData

        /// <summary>
        /// Work indicator message. Only messages whose sID equals the name of DataAreaType are
        /// applied to this control.
        /// </summary>
        public SWorkIndicatorMsgData WorkindicatorData
        {
            get { return (SWorkIndicatorMsgData)GetValue(WorkindicatorDataProperty); }
            set { SetValue(WorkindicatorDataProperty, value); }
        }

        /// <summary>
        /// No default is given, so the value starts as null and the callback ignores null.
        /// </summary>
        public static readonly DependencyProperty WorkindicatorDataProperty = DependencyProperty.Register("WorkindicatorData", typeof(SWorkIndicatorMsgData), typeof(SiCAcqAreaImageItemControl),
            new FrameworkPropertyMetadata(ActualMsgDataPropertyChanged));



        private static void ActualMsgDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            if (target != null)
            {
                if (target.WorkindicatorData != null)
                {
                    // Example: with DataAreaType Field_GAP only messages with sID "Field_GAP" are
                    // applied; all others leave the indicator unchanged.
                    if (target.WorkindicatorData.sID.Equals(target.DataAreaType.ToString()))
                    {
                        // Any event other than Close turns the indicator on. SetCurrentValue
                        // changes the value without replacing a binding set on
                        // WorkIndicatorActivated.
                        if (target.WorkindicatorData.eEvent != EWorkIndicatorEvent.Close)
                        {
                            target.SetCurrentValue(WorkIndicatorActivatedProperty, true);
                        }
                        else
                        {
                            target.SetCurrentValue(WorkIndicatorActivatedProperty, false);
                        }
                    }

                }
            }
        }

        #region WorkIndicatorActivated
        /// <summary>
        /// While true, UpdateLockState, UpdateImmutableState and UpdateClusterNotificationState
        /// hide their indicators, and the WorkIndicatorOn state is shown.
        /// </summary>
        public bool WorkIndicatorActivated
        {
            get { return (bool)GetValue(WorkIndicatorActivatedProperty); }
            set { SetValue(WorkIndicatorActivatedProperty, value); }
        }

        /// <summary>
        /// No default is given, so it starts as false for bool.
        /// </summary>
        public static readonly DependencyProperty WorkIndicatorActivatedProperty =
            DependencyProperty.Register("WorkIndicatorActivated", typeof(bool), typeof(SiCAcqAreaImageItemControl),
            new PropertyMetadata(OnWorkIndicatorActivatedChanged));

        private static void OnWorkIndicatorActivatedChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var cti = source as SiCAcqAreaImageItemControl;

            // When the indicator turns off on a locked area, the lock is shown again with a
            // transition, since UpdateLockState held it at LockOff while the indicator was on.
            if (!(bool)e.NewValue && cti.DataIsLocked.Value)
            {
                cti.UpdateLockState(true);
            }
            // Repaints every state with transitions, including the work indicator itself.
            cti.UpdateVisualStates(true);

        }

        #endregion
        
        #endregion WorkindicatorData

        #region IsDragAndDropEnabledGlobally

        /// <summary>
        /// Read-only from outside; the value arrives through the binding set in the constructor.
        /// </summary>
        public bool IsDragAndDropEnabledGlobally
        {
            get { return (bool)GetValue(IsDragAndDropEnabledGloballyProperty); }
            private set { SetValue(IsDragAndDropEnabledGloballyProperty, value); }
        }

        /// <summary>
        /// Defaults to true until the binding delivers the manager's value.
        /// </summary>
        public static readonly DependencyProperty IsDragAndDropEnabledGloballyProperty = DependencyProperty.Register("IsDragAndDropEnabledGlobally", typeof(bool), typeof(SiCAcqAreaImageItemControl),
                                                                                                                       new FrameworkPropertyMetadata(true, IsDragAndDropEnabledGloballyPropertyChanged));

        private static void IsDragAndDropEnabledGloballyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var target = sender as SiCAcqAreaImageItemControl;
            var newValue = args.NewValue;
            if (newValue != null)
            {
                // Applies the same drag-source formula as the two flag callbacks, using the new
                // global value.
                SiCDragDropHelper.SetIsDragSource(target, (bool)newValue && (target.IsDragableCopyMove || target.IsDragableDelete));
            }
        }

        #endregion IsDragAndDropEnabledGlobally

        #region Drag & Drop events
        /// <summary>
        /// ItemDropped is a static event, so every loaded control receives each drop. Only the
        /// control that was the drag source reacts.
        /// </summary>
        private void DragDropHelper_ItemDropped(object sender, SiCDragDropEventArgs e)
        {
            if (e.DragSource is SiCAcqAreaImageItemControl && e.DragSource == this)
            {
                var sourceAcqArea = e.DragSource as SiCAcqAreaImageItemControl;
                if (e.DragTarget is SiCAcqAreaImageItemControl)
                {
                    var targetAcqArea = e.DragTarget as SiCAcqAreaImageItemControl;
                    if (targetAcqArea != null)
                    {
                        // Clears the target's drag-over highlight before posting.
                        targetAcqArea.IsDragOverImageItem = false;
                        // Copying onto another area uses the AreaMenu click type.
                        // PostResponseMessage therefore shows the Copy/Move menu instead of
                        // sending at once.
                        sourceAcqArea.PostResponseMessage(SiEAreaSelectionType.CopyThumbnail, SiESelectionClickType.AreaMenu, targetAcqArea.DataAreaType, targetAcqArea.DataIsSelected.Value);
                    }
                }
                else if (e.DragTarget.GetType() == typeof(SiCDockListViewItem))
                {
                    var dockListViewItem = ((SiCDockListViewItem)e.DragTarget).DataContext as SiCDockIconPresenterViewModel;
                    if (dockListViewItem != null)
                    {
                        var dockIcon = dockListViewItem.DockIcon;
                        // Dropping on either the Delete or the Move dock icon posts a Delete
                        // selection with no destination area.
                        if (dockIcon.Equals(SiEDockIcon.Delete) || dockIcon.Equals(SiEDockIcon.Move))
                        {
                            var dropIcon = e.DragTarget as SiCDockListViewItem;
                            if (dropIcon != null)
                            {
                                dropIcon.IsDragOverDockIcon = false;
                                sourceAcqArea.PostResponseMessage(SiEAreaSelectionType.Delete, SiESelectionClickType.None, ECAIAreaType.Undefined, false);
                            }
                        }
                    }
                }
            }
        }
        #endregion Drag & Drop events

        #endregion Dependency Properties

        #region Public Methods
        /// <summary>
        /// Looks up the selection list key in three steps. It first reads the key attached to this
        /// control, then the key of the nearest visual parent implementing SiISelectionList, then
        /// the key of a SiISelectionList found from the DataContext. The result is null when all
        /// three fail.
        /// </summary>
        private SiCSelectionListKey ListKey
        {
            get
            {
                SiCSelectionListKey result = SiCSelectionListManager.GetSelectionListKey(this);
                if (result == null)
                {   // falls am Control keine SelectionListKey zugewiesen ist, so holte sich die Hüllen-ListView den Key
                    // das ist der Fall für S1-Applikationseigene Setup Control, in denen auch eigene ListViews genutzt werden
                    SiISelectionList list = (SiISelectionList)SiCVisualTreeTools.FindParent(this, typeof(SiISelectionList), true);
                    if (list != null)
                        result = list.GuiElementKey;
                    if (result == null)
                    {   // WPF-LocBinding versteht sich nicht mit SiISelectionList, darum entsprechende Prozedur im VisualTree!
                        if (this.DataContext != null)
                        {
                            list = (SiISelectionList)SiCDataContext.FindParent(this.DataContext, typeof(SiISelectionList), true);
                            if (list != null)
                                result = list.GuiElementKey;
                        }
                    }
                }
                return result;
            }
        }

        protected SiEMenuTarget TranslateAreaTypeToMenuTarget(ECAIAreaType type)
        {
            // Example: Field_GAP gives GapMenu, while Undefined or any type not in the dictionary
            // gives All.
            if (dictTypeToMenuTarget.ContainsKey(type))
            {
                return dictTypeToMenuTarget[type];
            }
            return SiEMenuTarget.All; //base situation -> threated menu
        }

        /// <summary>
        /// Post a response message to request an change in selection for the acq area.
        /// </summary>
        public void PostResponseMessage(SiEAreaSelectionType selectionType, SiESelectionClickType clickType = SiESelectionClickType.None, ECAIAreaType destinationArea = ECAIAreaType.Undefined, bool isSelected = false)
        {
            // Returns without sending when DataContext is not a selection list item. It also
            // returns when no response builder exists, BuildResponseMessage fails or the built
            // message has no m_AcqAreaInfo.
            SiISelectionListItem itemTag = DataContext as SiISelectionListItem;
            if (itemTag == null) return;

            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData()
            {
                selectionListKey = ListKey,
                selectionClickType = clickType
            };
            // The builder fills responseData in place through ref, starting from the list key and
            // click type set above.
            SiIItemViewModelResponseBuilder responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(itemTag);
            if (responseBuilder != null)
                if (responseBuilder.BuildResponseMessage(itemTag, ref responseData)) {
                    if (responseData.m_AcqAreaInfo != null)
                    {
                        // Destination and selection type are written into the built message before
                        // it is sent or parked for the menu.
                        responseData.m_AcqAreaInfo.m_eDestinationAreaType = destinationArea;
                        responseData.m_AcqAreaInfo.m_eSelectionType = selectionType;
                        // Only the AreaMenu click type opens the Copy/Move menu. Every other click
                        // type sends the message immediately.
                        if (clickType == SiESelectionClickType.AreaMenu)
                        {
                            //S1-Extension:Offer 2 new methods for normal situation(no menu) :Copy/Move via MenuPopup
                            SiEMenuTarget menuDestination = SiEMenuTarget.Front;
                            bool ChangeMenu = false;
                            
                            // Gives the same targets as dictTypeToMenuTarget. The difference is
                            // the fallback: Front here, where TranslateAreaTypeToMenuTarget
                            // returns All.
                            switch (destinationArea)
                            {
                                case ECAIAreaType.Field_GAP:
                                    menuDestination = SiEMenuTarget.GapMenu;
                                    break;
                                case ECAIAreaType.Field_GBA:
                                    menuDestination = SiEMenuTarget.GbaMenu;
                                    break;
                                case ECAIAreaType.Field_GBA_2nd_Bite:
                                    menuDestination = SiEMenuTarget.GbaSecondBiteMenu;
                                    break;
                                case ECAIAreaType.Field_GND:
                                    menuDestination = SiEMenuTarget.GroundMenu;
                                    break;
                                case ECAIAreaType.Field_GOR:
                                    menuDestination = SiEMenuTarget.GorMenu;
                                    break;
                                case ECAIAreaType.Field_GRA:
                                    menuDestination = SiEMenuTarget.GraMenu;
                                    break;
                                case ECAIAreaType.Field_GRD:
                                    menuDestination = SiEMenuTarget.GrdMenu;
                                    break;
                                case ECAIAreaType.Field_GVA:
                                    menuDestination = SiEMenuTarget.GvaMenu;
                                    break;
                                case ECAIAreaType.Field_Root_T1:
                                    menuDestination = SiEMenuTarget.RootTomo3Menu;
                                    break;
                                case ECAIAreaType.Field_GVA2_Stitching:
                                    menuDestination = SiEMenuTarget.GvaSecondStitchingMenu;
                                    break;
                                case ECAIAreaType.Field_RVG:
                                    menuDestination = SiEMenuTarget.RvgMenu;
                                    break;
                                case ECAIAreaType.Field_Micro_CT2:
                                    menuDestination = SiEMenuTarget.SecondMicroCTMenu;
                                    break;
                                case ECAIAreaType.Field_Root_T2:
                                    menuDestination = SiEMenuTarget.RootSimonUpMenu;
                                    break;
                                case ECAIAreaType.Field_Root_T3:
                                    menuDestination = SiEMenuTarget.Front;
                                    break;
                                default:
                                    menuDestination = SiEMenuTarget.Front;
                                    break;
                            }
                            //check if there is already a menu open
                            if ( _currentUserRequestStepMenuAdapter != null)
                            {
                                _currentUserRequestStepMenuAdapter.DeleteMenu();
                                ChangeMenu = true;
                                _currentUserRequestStepMenuAdapter = null;
                            }

                            // The button texts come from the language manager with an empty
                            // default. The icons come from application resources and stay null
                            // when a key is missing.
                            var moveText = SiCLanguageManager.TranslateString("IDS_Button_Move", "");
                            var moveImage = Application.Current.TryFindResource("IDI_ImageStackMove") as ImageBrush;
                            ImageSource moveSource = null;
                            if (moveImage != null)
                            {
                                moveSource = moveImage.ImageSource;
                            }

                            var copyText = SiCLanguageManager.TranslateString("IDS_Button_Copy", "");
                            var copyImage = Application.Current.TryFindResource("IDI_ImageStackCopy") as ImageBrush;
                            ImageSource copySource = null;
                            if (copyImage != null)
                            {
                                copySource = copyImage.ImageSource;
                            }
                            //Definition of the two new buttons
                            var move = new SiCDynamicConfirmButtonInformation(moveText, moveSource);
                            var copy = new SiCDynamicConfirmButtonInformation(copyText, copySource);

                            //Edit Response data pending on confirmed button
                            EventHandler<SiCUserRequestConfirmedEventArgs> confirmed = (sender, args) =>
                            {
                                if ( args.ID == copy.ID )
                                { 
                                    responseData.m_AcqAreaInfo.m_eSelectionType = SiEAreaSelectionType.CopyThumbnail;
                                    SendResponse(responseData);
                                }
                                else if ( args.ID == move.ID )
                                { 
                                    responseData.m_AcqAreaInfo.m_eSelectionType = SiEAreaSelectionType.Move;
                                    SendResponse(responseData);
                                }
                                _currentUserRequestStepMenuAdapter = null;
                            };
                            //let menu pop up 150 px above the ImageStack
                            double yoffset = 150.0;

                            // After a menu was replaced, the new one is shown through the
                            // dispatcher at Normal priority instead of directly. The adapter field
                            // is set only once that queued call runs.
                            if (ChangeMenu)
                            {
                                this.Dispatcher.BeginInvoke(new Action(() => { _currentUserRequestStepMenuAdapter = SiCUserRequestStepMenuAdapter.Show(new SiCMenuKey(menuDestination, SiEMenuTargetKind.AreaData), confirmed, String.Empty, System.Windows.Controls.Orientation.Horizontal, yoffset, new SiCDynamicConfirmButtonInformation[] { copy, move }); }), System.Windows.Threading.DispatcherPriority.Normal);
                            }
                            else
                            {
                                // The returned adapter is stored so the next request or the
                                // confirmed handler can find it.
                                _currentUserRequestStepMenuAdapter = SiCUserRequestStepMenuAdapter.Show(new SiCMenuKey(menuDestination, SiEMenuTargetKind.AreaData), confirmed, String.Empty, System.Windows.Controls.Orientation.Horizontal, yoffset, new SiCDynamicConfirmButtonInformation[] { copy, move });
                            }
                        }
                        else
                        {
                            // Non-menu requests, such as a plain Select, go straight to the
                            // selection list manager.
                            SiCSelectionListManager.Instance.Send(responseData);
                        }
                    }

                }
        }
        /// <summary>
        /// Send path used by the confirmed handler of the Copy/Move menu.
        /// </summary>
        protected void SendResponse(SiSMessageWFASelectionListData data)
        {
            SiCSelectionListManager.Instance.Send(data);
        }

        #endregion Public Methods

        #region Protected Methods
        protected virtual void OnLoaded(RoutedEventArgs e)
        {
            // Looked up on every load, so a control that was moved to another parent finds its new
            // scroll viewer.
            parentScroller = this.GetParentScrollViewer();
            SiCDragDropHelper.ItemDropped += new EventHandler<SiCDragDropEventArgs>(DragDropHelper_ItemDropped);

            // The main window is cast to SiCCommonMainWindow to reach its AdornerLayer canvas.
            SiCCommonMainWindow cmw = (SiCCommonMainWindow)Application.Current.MainWindow;
            Canvas adornerLayer = cmw.AdornerLayer;
            // Drag source, drop target type and adorner layer are configured only when the adorner
            // layer exists. Otherwise the control takes no part in drag and drop.
            if (adornerLayer != null)
            {
                // Reads the manager's DragAndDrop directly, which is the value the constructor
                // binding supplies to IsDragAndDropEnabledGlobally.
                SiCDragDropHelper.SetIsDragSource(this, SiCThumbnailDragDropManager.Instance.DragAndDrop && (IsDragableDelete || IsDragableCopyMove));
                SiCDragDropHelper.SetDropTargetType(this, typeof(SiIDragDropTarget));
                SiCDragDropHelper.SetAdornerLayer(this, adornerLayer);
            }

            MouseEnter += new MouseEventHandler(Control_MouseEnter);
            MouseLeave += new MouseEventHandler(Control_MouseLeave);
            IsEnabledChanged += SiCAcqAreaImageItemControl_IsEnabledChanged;

            // Brings GUIDImage and all visual states in line with the current list before the
            // control is shown.
            RefreshThumbnailStack();

            // The static constructor creates the timer once. OnUnloaded disposes it when the last
            // control leaves, so a later load has to create it again here.
            if (_synchronizedMandatoryTimer == null)
            {
                _synchronizedMandatoryTimer = new System.Timers.Timer(3000);
                _synchronizedMandatoryTimer.AutoReset = true;
                _synchronizedMandatoryTimer.Start();
            }
            // Every loaded control subscribes to the one shared timer. Each tick therefore runs
            // TimerChangeTimeout on all of them together, keeping their mandatory animations in
            // step.
            _synchronizedMandatoryTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerTimeout);

            // Registers for SelectionRequested when the DataContext is already an item model at
            // load time.
            var model = this.DataContext as SiCAcqAreaImageItemModel;
            if (model != null)
            {
                RegisterModelEvents(model);
            }

            // Tracks loaded controls so the shared timer can be stopped when the last one unloads.
            _acqAreaList.Add(this);
        }


        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            // Detaches from the item model before the control leaves the tree.
            var model = this.DataContext as SiCAcqAreaImageItemModel;
            if (model != null)
            {
                UnRegisterModelEvents(model);
            }

            SiCDragDropHelper.ItemDropped -= new EventHandler<SiCDragDropEventArgs>(DragDropHelper_ItemDropped);
            MouseEnter -= new MouseEventHandler(Control_MouseEnter);
            MouseLeave -= new MouseEventHandler(Control_MouseLeave);
            IsEnabledChanged -= SiCAcqAreaImageItemControl_IsEnabledChanged;

            // Removes the size and scroll handlers even when the control is still selected.
            UnregisterScrollViewerChanged();

            // The timer is not null here while this control is in _acqAreaList, because it is
            // disposed only when that list becomes empty.
            _synchronizedMandatoryTimer.Elapsed -= OnTimerTimeout;
            
            if (_acqAreaList.Contains(this))
            {
                _acqAreaList.Remove(this);
                // Only the last unloading control stops and disposes the shared timer. The field
                // is set to null so the next OnLoaded creates a new one.
                if (_acqAreaList.Count < 1)
                {
                    _synchronizedMandatoryTimer.Stop();
                    _synchronizedMandatoryTimer.Dispose();
                    _synchronizedMandatoryTimer = null;
                }
            }
        }

        private void SiCAcqAreaImageItemControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Re-evaluates the states so the Disabled or Normal/MouseOver/DragOver state follows
            // IsEnabled.
            UpdateActivationState(false);
        }

        public override void OnApplyTemplate()
        {
            // Sets the starting icon and pennant states, matching the Inactive branch of
            // UpdateActivationState.
            base.OnApplyTemplate();
            // Switch to initial visual states
            VisualStateManager.GoToState(this, "IconFront", false);
            VisualStateManager.GoToState(this, "PennantsLarge", true);
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover state; mouse-over takes precedence over drag-over in UpdateActivationState.
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The event is marked handled before the selection is processed, so parent elements do
            // not act on the same release.
            base.OnMouseLeftButtonUp(e);
            e.Handled = true; // <- At the moment no swiping in controlls; later, additional gestures can be added here

            HandleSelectionRequest();
        }

        // thread: GUI
        private void HandleSelectionRequest()
        {
            // Before selecting, the bottom bar is adjusted. A disabled bar gets an active bottom
            // transformation reset to None, and an enabled bar gets its thumbnail view option
            // reset to None. Then the field message is posted and a Select response is sent.
            // Model_SelectionRequested uses the same path.
            if (ValidateCommonMainWindow())
            {
                if (_commonMainWindow.BackgroundExtensionBottomInstance is SiCBackgroundExtensionBottom)
                {
                    SiCBackgroundExtensionBottom bottomExt = _commonMainWindow.BackgroundExtensionBottomInstance;
                    if (!bottomExt.TransformationEnabled)
                    {
                        if (SiCUITransformationManager.Instance.GetActiveTransformation() == SiCUITransformationManager.SiEWindowTransformation.Bottom)
                        {
                            SiCUITransformationManager.Instance.SetTransformation(SiCUITransformationManager.SiEWindowTransformation.None, false);
                        }
                    }
                    else
                    {
                        bottomExt.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                    }
                }
            }

            // concrete IPC call synchronized with SI1 WFR GUI Acq update protocol procedures (change of selected field = field GUI update request), not wheelchair specific! 
            new SiCAPIMessageGUIAcqFieldControlLevel2().Post(DataAreaType);
            // Uses the defaults: no click type, Undefined destination, so the message is sent
            // straight away without a menu.
            PostResponseMessage(SiEAreaSelectionType.Select);
        }


        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            // A right-click release asks for deletion of the last entry in the sorted list.
            base.OnMouseRightButtonUp(e);
            DeleteLastThumbnail();

            e.Handled = true;
        }

        private void UpdateVisualStates(bool useTransitions)
        {
            // ApplyTemplate makes sure the template's visual states exist before GoToState is
            // called, including calls made before the first layout.
            ApplyTemplate();
            // Activation, work indicator and cluster states are updated here. Lock and
            // immutability are handled separately by their own property callbacks.
            UpdateActivationState(useTransitions);
            UpdateWorkIndicatorState(useTransitions);
            UpdateClusterNotificationState(useTransitions);
        }

        private void UpdateLockState(bool useTransitions)
        {
            // The lock shows only when the area is locked and no work indicator is running.
            // Example: locked with the indicator on gives LockOff, and the indicator turning off
            // later restores LockOn.
            if (!WorkIndicatorActivated && DataIsLocked.Value)
            {
                VisualStateManager.GoToState(this, "LockOn", useTransitions);
            }
            else 
            {
                VisualStateManager.GoToState(this, "LockOff", useTransitions);
            }
        }

        /// <summary>
        /// Updates the visual state of the lock symbol, which indicates that in WC select selection mode the field is immutable.
        /// </summary>
        private void UpdateImmutableState()
        {
            // Same rule as the lock: immutable is shown only while no work indicator runs.
            if (!WorkIndicatorActivated && DataIsImmutable.Value)
            {
                // Use visibility binding, since else the pennant would not always visible when the area is pending.
                Immutable.Visibility = Visibility.Visible;
            }
            else
            {
                Immutable.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the small red triangle on the icon, if there are unmerged clusters.
        /// </summary>
        /// <param name="useTransitions">Shall this visual change cause a transition?</param>
        private void UpdateClusterNotificationState(bool useTransitions)
        {
            // The notification shows only when all three flags have values, the area is neither
            // locked nor immutable, clusters are unmerged and no work indicator runs. Example:
            // Locked false, Immutable null, Unmerged true gives Off, because Immutable has no
            // value.
            if (!WorkIndicatorActivated &&
                DataIsLocked.HasValue && DataIsImmutable.HasValue && UnmergedClusters.HasValue &&
                !DataIsLocked.Value && !DataIsImmutable.Value &&
                UnmergedClusters.Value)
            {
                VisualStateManager.GoToState(this, "ClusterNotificationOn", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "ClusterNotificationOff", useTransitions);
            }
        }

        private void UpdateWorkIndicatorState(bool useTransitions)
        {
            // Switching on a bool: true turns the spinning indicator on and every other case turns
            // it off.
            switch (WorkIndicatorActivated)
            {
                case true:
                    {
                        VisualStateManager.GoToState(this, "WorkIndicatorOn", useTransitions);
                    }
                    break;
                default:
                    {
                        // hide the imagestack spinning wheel since the scanner is not working
                        VisualStateManager.GoToState(this, "WorkIndicatorOff", useTransitions);
                    }
                    break;
            }
        }
        #endregion Protected Methods

        #region Static Methods
        // Changes of the mandatory pennants are handled synchronized.
        private static List<SiCAcqAreaImageItemControl> _acqAreaList = new List<SiCAcqAreaImageItemControl>();
        /// <summary>
        /// Shared by all instances. It is created by the static constructor or by OnLoaded after a
        /// previous dispose, and stopped by the last OnUnloaded.
        /// </summary>
        static System.Timers.Timer _synchronizedMandatoryTimer;
        /// <summary>
        /// Per-instance storyboards resolved in the constructor; either may be null.
        /// </summary>
        Storyboard _mandatoryOn;
        Storyboard _mandatoryOff;

        protected void OnTimerTimeout(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, so the storyboard work is queued on the
            // application dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new System.Threading.ThreadStart(TimerChangeTimeout));
        }

        protected void TimerChangeTimeout()
        {
            // A null DataIsObligatory counts as not obligatory. An obligatory area with no
            // thumbnails pulses the mandatory animation; any other area gets the off animation.
            // Both storyboards may be missing, since TryFindResource returns null.
            if(DataIsObligatory == true && _thumbnailList.Count == 0)
            {
                if(_mandatoryOn != null)
                    _mandatoryOn.Begin(this);
            }
            else
            {
                if(_mandatoryOff != null)
                    _mandatoryOff.Begin(this);
            }
        }

        static SiCAcqAreaImageItemControl()
        {
            // Attaches DataContextPropertyChanged to DataContext for this type, so each model
            // change re-subscribes the SelectionRequested handler.
            DataContextProperty.AddOwner(typeof(SiCAcqAreaImageItemControl), new FrameworkPropertyMetadata(DataContextPropertyChanged));           
            
            if (_synchronizedMandatoryTimer == null)
            {
                // Started at type initialization; the Elapsed handlers are attached per instance
                // in OnLoaded.
                _synchronizedMandatoryTimer = new System.Timers.Timer(3000);
                _synchronizedMandatoryTimer.AutoReset = true;
                _synchronizedMandatoryTimer.Start();
            }
        }

        #endregion Static Methods

        #region Private Methods
        private void UpdateActivationState(bool useTransitions)
        {
            #region Pennant state
            // A null DataIsObligatory leaves the pennant state as it is. Example: obligatory with
            // 0 thumbnails gives PennantsOff, and obligatory with 2 gives PennantsOn.
            if (DataIsObligatory.HasValue)
            {
                string pennantsState = DataIsObligatory.Value && _thumbnailList.Count == 0 ? "PennantsOff" : "PennantsOn";
                VisualStateManager.GoToState(this, pennantsState, useTransitions);
            }
            #endregion Pennant state
         
            #region Activation state
            // Null counts as not selected. BringIntoView runs only on the change from another
            // state to Active.
            if(DataIsSelected.HasValue && DataIsSelected.Value)
            {
                if (_activeState != SiEToggleActivationStates.Active)
                {
                    this.BringIntoView();
                }
                _activeState = SiEToggleActivationStates.Active;
            }
            else
            {
                _activeState = SiEToggleActivationStates.Inactive;
            }

            // Inactive shows the front icon with large pennants and Active the back icon with
            // small pennants. Icon changes never animate, while the pennant change always does.
            switch (_activeState)
            {
                case SiEToggleActivationStates.Ignore:
                    break;

                case SiEToggleActivationStates.Inactive:
                    VisualStateManager.GoToState(this, "IconFront", false);
                    VisualStateManager.GoToState(this, "PennantsLarge", true);
                    break;

                case SiEToggleActivationStates.Active:
                    VisualStateManager.GoToState(this, "IconBack", false);
                    VisualStateManager.GoToState(this, "PennantsSmall", true);
                    break;
            }

            // A disabled control shows Disabled regardless of hover or drag.
            if (IsEnabled)
            {
                if (_mouseOver)
                {
                    VisualStateManager.GoToState(this, "MouseOver", useTransitions);
                }
                else if (_dragOver)
                {
                    VisualStateManager.GoToState(this, "DragOver", useTransitions);
                }
                else
                {
                    VisualStateManager.GoToState(this, "Normal", useTransitions);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", useTransitions);
            }
            #endregion Activation state
        }


        #region Thumbnails
        /// <summary>
        /// Adds a new thumbnail.
        /// </summary>
        /// <param name="thumb">Used to initialize thumbnail information.</param>
        private void AddThumbnail(SiSThumbnailInfo thumb)
        {
            // Appends without checking for an existing GUID. The caller sorts and refreshes
            // afterwards.
            _thumbnailList.Add(new SiCDockBarThumbnailInformation(thumb));
        }

        /// <summary>
        /// Sort thumbnails by descending creation date (newest first).
        /// </summary>
        private void SortThumbnails()
        {
            // The order set here decides which entry RefreshThumbnailStack shows, namely the last
            // one.
            _thumbnailList.Sort(new SiCDockBarThumbnailInformationSortComparer());
        }

        /// <summary>
        /// delete thumbnail via local delete of the image from the stack 
        /// and a SelectionListManager message to the WFA in order to handle
        /// the image delete on the wheelchair .
        /// </summary>
        private void DeleteLastThumbnail()
        {
            // Deletion is requested from the thumbnails tile presenter bar by GUID and area. This
            // method does not change _thumbnailList; entries leave it only when an erase message
            // arrives through ThumbnailList.
            int count = _thumbnailList.Count;
            if (count > 0)
            {
                // request to delete the thumbnail from the GUI model
                SiCSelectionListContainer pb = SiCSelectionListManager.Instance.GetTilePresenterBar(SiESelectionTarget.Thumbnails);
                // Nothing happens when no thumbnails bar is registered or the bar is of another
                // type.
                if (pb != null && pb is SiCTilePresenterThumbBar)
                {
                    ((SiCTilePresenterThumbBar)pb).DeleteItemForArea(_thumbnailList[count - 1].BmpGuid, DataAreaType);
                }                                  
            }
        }

        /// <summary>
        /// Initiates remove thumbnail according to thumbnail GUID.
        /// </summary>
        private void RemoveThumbnail(Guid thumb)
        {
            // Stops after the first match, so the list is not enumerated again after Remove and
            // only one duplicate is removed.
            foreach (SiCDockBarThumbnailInformation item in _thumbnailList)
            {
                if (item.BmpGuid.Equals(thumb))
                {
                    _thumbnailList.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Initiates remove thumbnail according to thumbnail info.
        /// </summary>
        private void RemoveThumbnail(SiSThumbnailInfo thumb)
        {
            // new Guid throws FormatException for a string that is not a GUID, unlike
            // UpdateThumbnail, which uses TryParse.
            RemoveThumbnail(new Guid(thumb.m_sGUID));
        }

        /// <summary>
        /// Update thumbnail via thumbnail info.
        /// </summary>
        private bool UpdateThumbnail(SiSThumbnailInfo thumb)
        {
            bool result = false;
            Guid guid;
            // An unparsable GUID returns false, which makes the ThumbnailList callback try to add
            // the message as a new entry.
            if (Guid.TryParse(thumb.m_sGUID, out guid))
            {
                foreach (SiCDockBarThumbnailInformation item in _thumbnailList)
                {
                    if (item.BmpGuid.Equals(guid))
                    {
                        result = true;
                        // Only the first matching entry is updated, then the list is re-sorted
                        // because the update may change its sort position.
                        item.Update(thumb);
                        SortThumbnails();
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Refreshes the thumbnail stack after adding or removing thumbnail.
        /// </summary>
        private void RefreshThumbnailStack()
        {
            // An empty list clears the image. Any other count shows the last entry of the sorted
            // list, and a single thumbnail is shown as well.
            _thumbCount = _thumbnailList.Count;
            if (_thumbCount == 0)
            {
                SetThumbImage(null);
            }
            else if (_thumbCount >= 1)  // picture should appear also at frame with just 1 thumb
            {
                SiCDockBarThumbnailInformation thumbInfo = _thumbnailList[_thumbCount - 1];
                ConfigureThumbnailFrame(thumbInfo);
            }
            else
            {
                ResetThumbnailFrame();
            }
            // The pennant and activation states depend on the count, so they are refreshed here
            // without transitions.
            UpdateVisualStates(false);
        }

        /// <summary>
        /// Configures the thumbnail frame to accept a new image.
        /// </summary>
        /// <param name="image">The new image or null to reset the image.</param>
        private void ConfigureThumbnailFrame(SiCDockBarThumbnailInformation image)
        {
            // A null argument leaves the current image unchanged; clearing goes through
            // SetThumbImage(null) instead.
            if (image != null)
            {
                // set the bitmap
                SetThumbImage(image);
            }
        }

        internal void SetThumbImage(SiCDockBarThumbnailInformation thumb)
        {
            // Stores the entry first because UpdateImage reads it from the field.
            _imageInformation = thumb;
            UpdateImage(true);
        }

        /// <summary>
        /// Updates the image in children's template.
        /// </summary>
        /// <param name="useTransitions"></param>
        private void UpdateImage(bool useTransitions)
        {
            // A null entry clears GUIDImage and goes to the NoPennant state. An entry without an
            // image changes neither image nor pennant, since Ignore skips GoToState. Otherwise the
            // entry's pennant state name is used as the visual state name.
            SiEPennantStates pennantState = SiEPennantStates.Ignore;
            if (_imageInformation == null)
            {
                Brush resource = Application.Current.TryFindResource("DockImageFieldGradient") as Brush;
                GUIDImage.Source = null;
                pennantState = SiEPennantStates.NoPennant;
            }
            else if (_imageInformation.Image != null)
            {
                GUIDImage.Source = _imageInformation.Image.ImageSource;

                pennantState = _imageInformation.PennantState;
            }

            if (pennantState != SiEPennantStates.Ignore)
            {
                VisualStateManager.GoToState(this, pennantState.ToString(), useTransitions);
            }
        }

        /// <summary>
        /// Resets the image information for the thumbnail stack.
        /// </summary>
        private void ResetThumbnailFrame()
        {
            // Clears the shown image and goes to NoPennant, like an empty stack.
            SetThumbImage(null);
        }
        #endregion Thumbnails

        void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {


            // concrete IPC call synchronized with SI1 WFR GUI Acq update protocol procedures (change of selected field = field GUI update request), not wheelchair specific! 
            SiCAPIMessageGUIAcqFieldControlLevel2 messageField = new SiCAPIMessageGUIAcqFieldControlLevel2();
            // Posts only the field-control message; unlike HandleSelectionRequest, no selection
            // response is sent.
            messageField.Post(DataAreaType);

        }

        /// <summary>
        /// finds the CommonMainWindow
        /// </summary>
        private bool ValidateCommonMainWindow()
        {
            // Returns the cached window if present. Otherwise it reads
            // Application.Current.MainWindow and caches it, returning false while no main window
            // exists.
            if (_commonMainWindow != null)
            {
                return true;
            }

            _commonMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;

            if (_commonMainWindow != null)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Get the parent scroll of the control so eventually ScrollChanged can be registered
        /// </summary>
        /// <returns>The scrollviewer containing the control</returns>
        private ScrollViewer GetParentScrollViewer()
        {
            // Walks up the visual tree from the immediate parent's parent and returns the first
            // ScrollViewer found, or null at the root.
            ScrollViewer result = null;
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while(result == null && parent != null)
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent is ScrollViewer)
                {
                    result = parent as ScrollViewer;
                }
            }
            return result;
        }
        #endregion Private Methods

        #region Model event handling

        private void Model_SelectionRequested(object sender, EventArgs e)
        {
            // Lets the model trigger the same selection path as a left click.
            HandleSelectionRequest(); //Als generische Lösung für die Problematik des Entfernens von AcqArea-Ansichten aus dem Selectionlist-Model
        }

        /// <summary>
        /// Handles the changes of the Model object, inform the ViewModel object
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        protected static void DataContextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == FrameworkElement.DataContextProperty)
            {
                var control = d as SiCAcqAreaImageItemControl;
                if (control != null)
                {
                    // Model object has been changed
                    // set new Model as underlaying data for the view model
                    var oldModel = e.OldValue as SiCAcqAreaImageItemModel;
                    // The old model is detached before the new one is attached, so a replaced
                    // model no longer triggers selection on this control.
                    if (oldModel != null)
                    {
                        control.UnRegisterModelEvents(oldModel);
                    }
                    var newModel = e.NewValue as SiCAcqAreaImageItemModel;
                    if (newModel != null)
                    {
                        control.RegisterModelEvents(newModel);
                    }
                }
            }
        }

        /// <summary>
        /// Registers to model object events to receive informations about changes
        /// </summary>
        /// <param name="modelItem"></param>
        private void RegisterModelEvents(SiCAcqAreaImageItemModel modelItem)
        {
            if (modelItem != null)
            {
                // Subscribes to SelectionRequested; a null model is ignored.
                modelItem.SelectionRequested += new EventHandler(Model_SelectionRequested);    //Als generische Lösung für die Problematik des Entfernens von AcqArea-Ansichten aus dem Selectionlist-Model
            }
        }

        private void UnRegisterModelEvents(SiCAcqAreaImageItemModel modelItem)
        {
            if (modelItem != null)
            {
                // Removing with a new delegate instance matches the subscription because target
                // and method are equal.
                modelItem.SelectionRequested -= new EventHandler(Model_SelectionRequested);    //Als generische Lösung für die Problematik des Entfernens von AcqArea-Ansichten aus dem Selectionlist-Model
            }
        }
        #endregion Model event handling
    }
}
