/*
 * A WPF tile that shows one thumbnail in a selection list and turns user actions on it into
 * selection-list messages. The status, reference-flag and area properties feed UpdateVisualStates,
 * which derives the pennant state, the pennant transform flag and the dot color read by the dot
 * scroll viewer. Hover, click and command input all reach PostResponseMessage, which wraps the
 * bound thumbnail view model's GUID into a message for SiCSelectionListManager.Instance. A right
 * click outside the acquisition area opens a copy/move step menu, and its adapter sits in a static
 * field shared by every tile. Loaded attaches the mouse and drag-drop wiring and Unloaded detaches
 * it, while the drag-source flag is recomputed whenever a global or per-tile drag setting changes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Data;
using FenraNo.DotScrollbar;
using FenraNo.DragDrop;
using FenraNo.Manager;
using FenraNo.SelectionList;
using Application = System.Windows.Application;
using System.Windows.Threading;
using FenraNo.Diagnostics;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Besides its own properties, the tile implements the dot-presenter item interface by
    /// forwarding the framework Loaded, Unloaded and Visibility members and by exposing DotColor
    /// and DotSortIndex.
    /// </summary>
    internal class SiCTilePresenterThumbnailItemControl : SiCTilePresenterItemControl, SiIDotPresenterItem
    {
        /// <summary>
        /// Final pennant states picked in UpdateVisualStates; any state other than None also turns
        /// PennantTransform on.
        /// </summary>
        public enum PennantStates
        {
            None,
            Correlated,
            Pending,
            Failed,
            Reference
        }

        /// <summary>
        /// Every change of ThumbnailStatus re-runs UpdateVisualStates, so the pennant and dot color
        /// follow the status.
        /// </summary>
        public static readonly DependencyProperty ThumbnailStatusProperty =
            DependencyProperty.Register("ThumbnailStatus", typeof(ECAIThumbnailStatus),
                typeof(SiCTilePresenterThumbnailItemControl),
                new FrameworkPropertyMetadata(ECAIThumbnailStatus.Undefined,
                    new PropertyChangedCallback(ThumbnailStatusPropertyChanged)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("liefert den Thumbnailstatus als ECAIThumbnailStatus")]
        public ECAIThumbnailStatus ThumbnailStatus
        {
            get { return (ECAIThumbnailStatus)GetValue(ThumbnailStatusProperty); }
            set { SetValue(ThumbnailStatusProperty, value); }
        }

        private static void ThumbnailStatusPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl ctrl = sender as SiCTilePresenterThumbnailItemControl;
            if (ctrl != null && args.NewValue != null)
            {
                ctrl.UpdateVisualStates();
            }
        }

        /// <summary>
        /// Nullable flag: null and false both leave the pennant to the status mapping, while true
        /// overrides it with Reference unless the area is Receiver or Acquisition.
        /// </summary>
        public static readonly DependencyProperty isReferenceProperty =
            DependencyProperty.Register("isReference", typeof(bool?),
                typeof(SiCTilePresenterThumbnailItemControl),
                new FrameworkPropertyMetadata(null,
                    new PropertyChangedCallback(isReferencePropertyChanged)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("liegt ein refernzbild vor?")]
        public bool? isReference
        {
            get { return (bool?)GetValue(isReferenceProperty); }
            set { SetValue(isReferenceProperty, value); }
        }

        private static void isReferencePropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl ctrl = sender as SiCTilePresenterThumbnailItemControl;
            if (ctrl != null && args.NewValue != null)
            {
                ctrl.UpdateVisualStates();
            }
        }

        /// <summary>
        /// The area is checked last in UpdateVisualStates, so Receiver and Acquisition override
        /// both the status and the reference flag.
        /// </summary>
        public static readonly DependencyProperty ThumbnailAreaProperty =
            DependencyProperty.Register("ThumbnailArea", typeof(ECAIThumbnailArea),
                typeof(SiCTilePresenterThumbnailItemControl),
                new FrameworkPropertyMetadata(ECAIThumbnailArea.Undefined,
                    new PropertyChangedCallback(ThumbnailAreaPropertyChanged)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("beschreibt die thumbnailArea als ECAIThumbnailArea")]
        public ECAIThumbnailArea ThumbnailArea
        {
            get { return (ECAIThumbnailArea)GetValue(ThumbnailAreaProperty); }
            set { SetValue(ThumbnailAreaProperty, value); }
        }

        private static void ThumbnailAreaPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl ctrl = sender as SiCTilePresenterThumbnailItemControl;
            if (ctrl != null && args.NewValue != null)
            {
                ctrl.UpdateVisualStates();
            }
        }

        /// <summary>
        /// Normally written through SetCurrentValue by UpdateVisualStates rather than by a caller;
        /// its change callback does not trigger another visual update.
        /// </summary>
        public static readonly DependencyProperty PennantProperty =
            DependencyProperty.Register("Pennant", typeof(PennantStates),
                typeof(SiCTilePresenterThumbnailItemControl),
                new FrameworkPropertyMetadata(PennantStates.None,
                    new PropertyChangedCallback(PennantPropertyChanged)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("beschreibt den Pennant als PennantStates")]
        public PennantStates Pennant
        {
            get { return (PennantStates)GetValue(PennantProperty); }
            set { SetValue(PennantProperty, value); }
        }

        private static void PennantPropertyChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl ctrl = sender as SiCTilePresenterThumbnailItemControl;
            if (ctrl != null && args.NewValue != null)
            {
                PennantStates newPennantState = (PennantStates)args.NewValue;
            }
        }

        /// <summary>
        /// Has no change callback; UpdateVisualStates sets it to true exactly when the derived
        /// Pennant is not None.
        /// </summary>
        public static readonly DependencyProperty PennantTransformProperty =
            DependencyProperty.Register("PennantTransform", typeof(bool),
                typeof(SiCTilePresenterThumbnailItemControl),
                new FrameworkPropertyMetadata(false));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("steuert die Pennant Transformation")]
        public bool PennantTransform
        {
            get { return (bool)GetValue(PennantTransformProperty); }
            set { SetValue(PennantTransformProperty, value); }
        }


        #region RightClick Command

        /// <summary>
        /// Each tile creates its own command instance, so an input binding has to reference this
        /// tile's RightClickCommand property for the handlers bound in the constructor to run.
        /// </summary>
        private readonly RoutedUICommand _rightClickCommand =
            new RoutedUICommand("RightClickCommand", "RightClickCommand", typeof(SiCTilePresenterThumbnailItemControl));

        #endregion

        /// <summary>
        /// The command binding is added here rather than in Loaded, so it stays attached across
        /// unload and reload.
        /// </summary>
        public SiCTilePresenterThumbnailItemControl()
        {
            #region RightClick -> DoubleTap
            CommandBindings.Add(new CommandBinding(RightClickCommand, DoRightClickCommand, CanDoRightClickCommand));
            #endregion

            // Binds to the manager's DragAndDrop flag so a global toggle reaches every tile
            // through DragAndDropPropertyChanged and RefreshIsDragSource.
            BindingOperations.SetBinding(this, IsDragAndDropEnabledGloballyProperty, new Binding("DragAndDrop")
            {
                Source = SiCThumbnailDragDropManager.Instance
            });

            // Mouse handlers are attached in Loaded and removed in Unloaded; without the removal
            // each reload would add another copy and every hover or click would be posted several
            // times.
            Loaded += SiCTilePresenterItemControl_Loaded;
            Unloaded += SiCTilePresenterItemControl_Unloaded;
        }

        /// <summary>
        /// Detaching here keeps an unloaded tile from posting hover or click messages and takes it
        /// out of the dot scroll viewer's active elements.
        /// </summary>
        private void SiCTilePresenterItemControl_Unloaded(object sender, RoutedEventArgs e)
        {
            MouseEnter -= SiCTilePresenterItemControl_MouseEnter;
            MouseLeave -= SiCTilePresenterItemControl_MouseLeave;
            MouseLeftButtonUp -= SiCTilePresenterThumbnailItemControl_MouseLeftButtonUp;
            SiCDotScrollViewer.SetIsDotElementActive(this, false);
        }

        /// <summary>
        /// Registers the tile as a drag source and drop target only when the main window supplies
        /// an adorner layer; the mouse handlers and the dot activation are set up in either case.
        /// </summary>
        private void SiCTilePresenterItemControl_Loaded(object sender, RoutedEventArgs e)
        {
            MouseEnter += SiCTilePresenterItemControl_MouseEnter;
            MouseLeave += SiCTilePresenterItemControl_MouseLeave;
            MouseLeftButtonUp += SiCTilePresenterThumbnailItemControl_MouseLeftButtonUp;

            // The main window is cast explicitly, so this handler needs the application's main
            // window to be a SiCCommonMainWindow.
            Canvas adornerLayer = ((SiCCommonMainWindow)Application.Current.MainWindow).AdornerLayer;
            if (adornerLayer != null)
            {
                RefreshIsDragSource();
                SiCDragDropHelper.SetDropTargetType(this, typeof(SiIDragDropTarget));
                SiCDragDropHelper.SetAdornerLayer(this, adornerLayer);
            }
            // Marks the tile as an active dot element; Unloaded sets the flag back to false.
            SiCDotScrollViewer.SetIsDotElementActive(this, true);
        }

        /// <summary>
        /// Set when IsSingleClickEnabled is queried and cleared after the left-button-up handler
        /// has raised the single click.
        /// </summary>
        private bool bMouseDown = false;
        /// <summary>
        /// Raises a SingleClick only when the flag is set, the sender is a ListViewItem and its
        /// DataContext is a selection-list item; an early return leaves the flag set for the next
        /// button release.
        /// </summary>
        private void SiCTilePresenterThumbnailItemControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (bMouseDown)
            {
                ListViewItem listViewItem = sender as ListViewItem;
                if (listViewItem == null) return;
                SiISelectionListItem siISelectionListItem = listViewItem.DataContext as SiISelectionListItem;
                if (siISelectionListItem == null) return;
                OnItemClicked(siISelectionListItem, SiESelectionClickType.SingleClick);
                bMouseDown = false;
            }
        }

        /// <summary>
        /// Hover and unhover go through PostResponseMessage with no click type, so they are sent
        /// straight to the manager when a thumbnail view model is bound.
        /// </summary>
        private void SiCTilePresenterItemControl_MouseLeave(object sender, MouseEventArgs e)
        {
            PostResponseMessage(SiEThumbnailSelectionType.Unhover);
        }

        private void SiCTilePresenterItemControl_MouseEnter(object sender, MouseEventArgs e)
        {
            PostResponseMessage(SiEThumbnailSelectionType.Hover);
        }

        #region Drag And Drop & RightClick Commands
        /// <summary>
        /// The setter is private: the value arrives through the binding made in the constructor,
        /// and its change callback recomputes the drag-source flag.
        /// </summary>
        public bool IsDragAndDropEnabledGlobally
        {
            get { return (bool)GetValue(IsDragAndDropEnabledGloballyProperty); }
            private set { SetValue(IsDragAndDropEnabledGloballyProperty, value); }
        }
        public static readonly DependencyProperty IsDragAndDropEnabledGloballyProperty =
            DependencyProperty.Register("IsDragAndDropEnabledGlobally", typeof(bool),
                typeof(SiCTilePresenterThumbnailItemControl), new FrameworkPropertyMetadata(true, DragAndDropPropertyChanged));
        private static void DragAndDropPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl control = sender as SiCTilePresenterThumbnailItemControl;
            if (args.NewValue != null)
            {
                control.RefreshIsDragSource();
            }
        }

        /// <summary>
        /// Together with IsDragableCopyMove this decides dragging: the tile stays a drag source
        /// while either of the two is true and global drag-and-drop is on.
        /// </summary>
        public bool IsDragableDelete
        {
            get { return (bool)GetValue(IsDragableDeleteProperty); }
            set { SetValue(IsDragableDeleteProperty, value); }
        }
        public static readonly DependencyProperty IsDragableDeleteProperty =
            DependencyProperty.Register("IsDragableDelete", typeof(bool),
                typeof(SiCTilePresenterThumbnailItemControl), new FrameworkPropertyMetadata(true, IsDragableDeletePropertyChanged));
        private static void IsDragableDeletePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl control = sender as SiCTilePresenterThumbnailItemControl;
            if (control != null)
            {
                control.RefreshIsDragSource();
            }
        }

        public bool IsDragableCopyMove
        {
            get { return (bool)GetValue(IsDragableCopyMoveProperty); }
            set { SetValue(IsDragableCopyMoveProperty, value); }
        }
        public static readonly DependencyProperty IsDragableCopyMoveProperty =
            DependencyProperty.Register("IsDragableCopyMove", typeof(bool),
                typeof(SiCTilePresenterThumbnailItemControl), new FrameworkPropertyMetadata(true, IsDragableCopyMovePropertyChanged));

        private static void IsDragableCopyMovePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterThumbnailItemControl control = sender as SiCTilePresenterThumbnailItemControl;
            if (control != null)
            {
                control.RefreshIsDragSource();
            }
        }

        #region RightClick -> DoubleTap
        public RoutedUICommand RightClickCommand
        {
            get { return _rightClickCommand; }
        }

        /// <summary>
        /// CanExecute is set only when the sender is a ListViewItem carrying a selection-list item
        /// and then mirrors that item's IsEnabled; otherwise it keeps its default value of false.
        /// </summary>
        private void CanDoRightClickCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var listViewItem = sender as ListViewItem;
            if (listViewItem == null)
            {
                return;
            }

            var content = listViewItem.DataContext as SiISelectionListItem;
            if (content == null)
            {
                return;
            }
            e.CanExecute = content.IsEnabled;
        }

        /// <summary>
        /// Runs the same sender and DataContext checks as CanDoRightClickCommand, then posts a
        /// WhiteArea message.
        /// </summary>
        private void DoRightClickCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var listViewItem = sender as ListViewItem;
            if (listViewItem == null)
            {
                return;
            }

            var content = listViewItem.DataContext as SiISelectionListItem;
            if (content == null)
            {
                return;
            }
            WhiteArea();
        }
        #endregion
        #endregion

        /// <summary>
        /// Maps the item's current IsSelected to AddToSelection or RemoveFromSelection and passes
        /// the view model's AcqArea as destination; a DoubleTab click sends a second DoubleClick
        /// message after that.
        /// </summary>
        protected override void OnItemClicked(FenraNo.SelectionList.SiISelectionListItem item, SiESelectionClickType clickType)
        {
            var vm = item as SiCThumbnailInfoViewModel;
            if (vm != null)
            {
                bool isSelected = vm.IsSelected;
                // This area becomes destinationArea in PostResponseMessage, where on a right click
                // it selects the step-menu target.
                ECAIAreaType area = vm.AcqArea;

                // anpassung der selectionList
                if (isSelected)
                    PostResponseMessage(SiEThumbnailSelectionType.AddToSelection, clickType, area);
                else
                    PostResponseMessage(SiEThumbnailSelectionType.RemoveFromSelection, clickType, area);

                // Example: a double tap on a selected item posts AddToSelection and then
                // DoubleClick, both with clickType DoubleTab.
                if (clickType == SiESelectionClickType.DoubleTab)
                {
                    PostResponseMessage(SiEThumbnailSelectionType.DoubleClick, clickType, area);
                }
            }
            else
            {
                // If the item is not a thumbnail view model, nothing is posted and an error is
                // logged only when development logging is enabled.
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                    SiCLogger.LogWithObjectMembers(SiELogLevel.Error, "Typecast Error occured in SiCTilePresenterThumnailItemControl PostResponsMessage für a thumbnail", DataContext);
            }
        }

        /// <summary>
        /// Posts with clickType None, so the Delete message goes straight to the manager without
        /// the menu logic.
        /// </summary>
        public void Delete()
        {
            PostResponseMessage(SiEThumbnailSelectionType.Delete);
        }

        public void WhiteArea()
        {
            PostResponseMessage(SiEThumbnailSelectionType.WhiteArea);
        }

        /// <summary>
        /// Builds a message from SelectionListKey, the click type and a response holding the view
        /// model's GUID, the selection type and the destination area. RightClick messages are
        /// turned into a Move or routed through the copy/move menu; every other click type is sent
        /// unchanged.
        /// </summary>
        public void PostResponseMessage(SiEThumbnailSelectionType selectionType, SiESelectionClickType clickType = SiESelectionClickType.None, ECAIAreaType destinationArea = ECAIAreaType.Undefined, bool isSelected = false)
        {
            SiSMessageWFASelectionListData callbackMsg = new SiSMessageWFASelectionListData()
            {
                selectionListKey = SelectionListKey,
                selectionClickType = clickType
            };
            if (DataContext != null && DataContext is SiCThumbnailInfoViewModel)
            {
                SiCThumbnailInfoViewModel vm = DataContext as SiCThumbnailInfoViewModel;
                if (vm == null)
                {
                    return;
                }
                // This is the thumbnail's own area, which picks the right-click path;
                // destinationArea from the caller only picks the menu target.
                ECAIThumbnailArea area = vm.ThumbnailArea;
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.selectionListKey = SelectionListKey;
                data.selectionClickType = clickType;

                // The response is attached before the branches below, and later the confirm
                // handler changes its selection type just before sending.
                SiSThumbnailResponseInfo response = new SiSThumbnailResponseInfo();
                response.m_sGUID = vm.GUID;
                response.m_eSelectionType = selectionType;
                response.m_eDestinationArea = destinationArea;
                data.m_ThumbnailResponseInfo = response;

                // A right click reaching here normally comes from OnItemClicked, so the
                // Add/RemoveFromSelection type it carries is replaced by Move or Copy.
                if (clickType == SiESelectionClickType.RightClick)
                {
                    // Thumbnails already in the acquisition area are sent as Move at once, without
                    // a menu.
                    if (area == ECAIThumbnailArea.Acquisition)
                    {
                        response.m_eSelectionType = SiEThumbnailSelectionType.Move;
                        SiCSelectionListManager.Instance.Send(data);
                    }
                    else
                    {

                        // Maps the destination area to its preview menu target; for example Study
                        // gives Studypreview, and any area not listed falls back to
                        // Acquisitionpreview.
                        SiEMenuTarget menuDestination = SiEMenuTarget.Acquisitionpreview;
                        bool showNewMenu = false;
                        switch (destinationArea)
                        {
                            case ECAIAreaType.HotFolder:
                                menuDestination = SiEMenuTarget.Hotfolderpreview;
                                break;
                            case ECAIAreaType.Study:
                                menuDestination = SiEMenuTarget.Studypreview;
                                break;
                            case ECAIAreaType.ViewerAdvancedPopupMesial:
                                menuDestination = SiEMenuTarget.ViewerSeriesMeasurementPopupMesial;
                                break;
                            case ECAIAreaType.ViewerAdvancedPopupDistal:
                                menuDestination = SiEMenuTarget.ViewerSeriesMeasurementPopupDistal;
                                break;
                            case ECAIAreaType.Archive:
                                menuDestination = SiEMenuTarget.Archivepreview;
                                break;
                            case ECAIAreaType.Implant:
                                menuDestination = SiEMenuTarget.Implantpreview;
                                break;
                            case ECAIAreaType.Measurement:
                                menuDestination = SiEMenuTarget.Measurementpreview;
                                break;
                            case ECAIAreaType.Gallery:
                                menuDestination = SiEMenuTarget.Gallerypreview;
                                break;
                            case ECAIAreaType.InLab:
                                menuDestination = SiEMenuTarget.InLabpreview;
                                break;
                            case ECAIAreaType.Receiver:
                                menuDestination = SiEMenuTarget.Receiverpreview;
                                break;
                            case ECAIAreaType.Integration:
                                menuDestination = SiEMenuTarget.Integrationpreview;
                                break;
                            case ECAIAreaType.GallerySketchImport:
                                menuDestination = SiEMenuTarget.GallerySketchImportpreview;
                                break;
                            case ECAIAreaType.Acquisition:
                                menuDestination = SiEMenuTarget.Acquisitionpreview;
                                break;
                            default:
                                menuDestination = SiEMenuTarget.Acquisitionpreview;
                                break;
                        }

                        // Since the adapter field is static, a menu opened by any tile is deleted
                        // here first; the replacement is then shown through the dispatcher instead
                        // of directly.
                        if (_currentUserRequestStepMenuAdapter != null)
                        {
                            _currentUserRequestStepMenuAdapter.DeleteMenu();
                            _currentUserRequestStepMenuAdapter = null;
                            showNewMenu = true;

                        }
                        var moveLabel = SiCLanguageManager.TranslateString("IDS_Button_Move", "Move");
                        // TryFindResource returns null when the brush is missing; the button is
                        // then created with its label and a null image.
                        var moveImageBrush = Application.Current.TryFindResource("IDI_ImageStackMove") as ImageBrush;
                        ImageSource moveImageSource = null;
                        if (moveImageBrush != null)
                            moveImageSource = moveImageBrush.ImageSource;

                        var copyLabel = SiCLanguageManager.TranslateString("IDS_Button_Copy", "Copy");
                        var copyImageBrush = Application.Current.TryFindResource("IDI_ImageStackCopy") as ImageBrush;
                        ImageSource copyImageSource = null;
                        if (copyImageBrush != null)
                            copyImageSource = copyImageBrush.ImageSource;


                        SiCDynamicConfirmButtonInformation moveButtonInfo = new SiCDynamicConfirmButtonInformation(moveLabel, moveImageSource);
                        SiCDynamicConfirmButtonInformation copyButtonInfo = new SiCDynamicConfirmButtonInformation(copyLabel, copyImageSource);


                        // Runs when the menu is confirmed: the Copy button sends the message as
                        // Copy and the Move button sends it as Move. Any other ID sends nothing,
                        // and the shared adapter field is cleared in every case.
                        EventHandler<SiCUserRequestConfirmedEventArgs> confirmed = (sender, args) =>
                        {
                            if (args.ID == copyButtonInfo.ID)
                            {
                                response.m_eSelectionType = SiEThumbnailSelectionType.Copy;
                                SiCSelectionListManager.Instance.Send(data);
                            }
                            else
                            if (args.ID == moveButtonInfo.ID)
                            {
                                response.m_eSelectionType = SiEThumbnailSelectionType.Move;
                                SiCSelectionListManager.Instance.Send(data);
                            }
                            _currentUserRequestStepMenuAdapter = null;
                        };
                        double yoffset = 150;

                        // showNewMenu is true only when an earlier menu was deleted above; then
                        // the new menu is queued at Normal priority instead of being shown in this
                        // call.
                        if (showNewMenu)
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                _currentUserRequestStepMenuAdapter = SiCUserRequestStepMenuAdapter.Show(new SiCMenuKey(menuDestination, SiEMenuTargetKind.Series), confirmed, String.Empty, Orientation.Horizontal, yoffset, copyButtonInfo, moveButtonInfo);
                            }), DispatcherPriority.Normal);
                        }
                        else
                        {
                            _currentUserRequestStepMenuAdapter = SiCUserRequestStepMenuAdapter.Show(new SiCMenuKey(menuDestination, SiEMenuTargetKind.Series), confirmed, String.Empty, Orientation.Horizontal, yoffset, copyButtonInfo, moveButtonInfo);
                        }
                    }
                }
                else
                {

                    // Hover, unhover, delete, white-area, selection and double-click messages take
                    // this path and are sent unchanged.
                    SiCSelectionListManager.Instance.Send(data);
                }
            }
            else
            {
                // If no thumbnail view model is bound, nothing is sent and an error is logged only
                // when development logging is enabled.
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                    SiCLogger.LogWithObjectMembers(SiELogLevel.Error, "Typecast Error occured in SiCTilePresenterThumnailItemControl PostResponsMessage für a thumbnail", DataContext);
            }

        }

        /// <summary>
        /// Arms bMouseDown so that the next left-button release raises the single click through the
        /// MouseLeftButtonUp handler.
        /// </summary>
        protected override bool IsSingleClickEnabled()
        {
            bMouseDown = true;
            return false;
        }
        #region IDotPresenterItem

        /// <summary>
        /// Written by UpdateVisualStates through SetCurrentValue; it stays None until a mapped
        /// status or the Receiver or Acquisition area sets a color.
        /// </summary>
        public static readonly DependencyProperty DotColorProperty =
            DependencyProperty.Register("DotColor", typeof(SiEDotPresenterItemColor),
                typeof(SiCTilePresenterThumbnailItemControl),
                new FrameworkPropertyMetadata(SiEDotPresenterItemColor.None));

        public SiEDotPresenterItemColor DotColor
        {
            get { return (SiEDotPresenterItemColor)GetValue(DotColorProperty); }
            set { SetValue(DotColorProperty, value); }
        }

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sortindex")]
        public ulong DotSortIndex
        {
            get { return (ulong)GetValue(DotSortIndexProperty); }
            set { SetValue(DotSortIndexProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so it has no change callback; the value is only stored for
        /// the dot presenter to read.
        /// </summary>
        public static readonly DependencyProperty DotSortIndexProperty =
            DependencyProperty.Register("DotSortIndex", typeof(ulong),
                typeof(SiCTilePresenterThumbnailItemControl));

        /// <summary>
        /// Explicit interface events forward to the element's own Loaded and Unloaded, so
        /// dot-presenter subscribers get the same notifications as the tile's handlers.
        /// </summary>
        event RoutedEventHandler SiIDotPresenterItem.Loaded
        {
            add { Loaded += value; }
            remove { Loaded -= value; }
        }

        event RoutedEventHandler SiIDotPresenterItem.Unloaded
        {
            add { Unloaded += value; }
            remove { Unloaded -= value; }
        }

        Visibility SiIDotPresenterItem.Visibility
        {
            get { return Visibility; }
        }

        #endregion

        /// <summary>
        /// Derives the pennant and dot color in three passes, where each later pass can override
        /// the earlier ones: status, reference flag, area. Example: status OK, isReference true,
        /// area Study gives Reference, a green dot and PennantTransform true; the same inputs with
        /// area Receiver give None, a gray dot and PennantTransform false.
        /// </summary>
        protected void UpdateVisualStates()
        {
            PennantStates val = PennantStates.None;

            // Export failures and pending exports both map to Pending and differ only in dot
            // color, yellow or orange. Statuses not listed leave the pennant at None and the dot
            // color unchanged.
            switch (ThumbnailStatus)
            {
                case ECAIThumbnailStatus.FailedOnExport:
                    val = PennantStates.Pending;
                    SetCurrentValue(SiCTilePresenterThumbnailItemControl.DotColorProperty,
                        SiEDotPresenterItemColor.Yellow);
                    break;
                case ECAIThumbnailStatus.PendingOnExport:
                    val = PennantStates.Pending;
                    SetCurrentValue(SiCTilePresenterThumbnailItemControl.DotColorProperty,
                        SiEDotPresenterItemColor.Orange);
                    break;
                case ECAIThumbnailStatus.FailedOnImport:
                    val = PennantStates.Failed;
                    SetCurrentValue(SiCTilePresenterThumbnailItemControl.DotColorProperty,
                        SiEDotPresenterItemColor.Red);
                    break;
                case ECAIThumbnailStatus.OK:
                    val = PennantStates.Correlated;
                    SetCurrentValue(SiCTilePresenterThumbnailItemControl.DotColorProperty,
                        SiEDotPresenterItemColor.Green);
                    break;


            }

            // The reference override changes only the pennant; the dot keeps the color chosen from
            // the status.
            if (isReference != null)
            {
                if ((bool)isReference) val = PennantStates.Reference;
            }
            // Receiver and Acquisition areas clear the pennant and gray the dot, whatever the
            // status or reference flag.
            if (ThumbnailArea == ECAIThumbnailArea.Receiver)
            {
                val = PennantStates.None;
                SetCurrentValue(SiCTilePresenterThumbnailItemControl.DotColorProperty,
                    SiEDotPresenterItemColor.Gray);
            }
            if (ThumbnailArea == ECAIThumbnailArea.Acquisition)
            {
                val = PennantStates.None;
                SetCurrentValue(SiCTilePresenterThumbnailItemControl.DotColorProperty,
                    SiEDotPresenterItemColor.Gray);
            }
            // SetCurrentValue changes the effective value without replacing any binding set on
            // these properties.
            SetCurrentValue(SiCTilePresenterThumbnailItemControl.PennantProperty, val);
            SetCurrentValue(SiCTilePresenterThumbnailItemControl.PennantTransformProperty,
                !val.Equals(SiCTilePresenterThumbnailItemControl.PennantStates.None));
        }

        /// <summary>
        /// The tile is a drag source when global drag-and-drop is enabled and copy/move dragging or
        /// delete dragging is enabled. All three default to true.
        /// </summary>
        private void RefreshIsDragSource()
        {
            // The global flag is read straight from the manager, not from the bound property; with
            // all defaults true the tile is a drag source, and it stops being one only when global
            // drag-and-drop is off or both per-tile flags are false.
            SiCDragDropHelper.SetIsDragSource(this, SiCThumbnailDragDropManager.Instance.DragAndDrop && (IsDragableCopyMove || IsDragableDelete));
        }

        /// <summary>
        /// Static, so all tiles share one open copy/move menu: opening a menu from any tile deletes
        /// the one currently held here, and a confirmation clears it.
        /// </summary>
        private static SiCUserRequestStepMenuAdapter _currentUserRequestStepMenuAdapter;
    }
}
