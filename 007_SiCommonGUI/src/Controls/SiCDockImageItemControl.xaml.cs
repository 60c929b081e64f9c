/*
 * A WPF tile for one acquisition area in a dock. The AcqAreaInfo dependency property drives it:
 * its change callback sets the icon brush and text for the area type, applies the enabled and
 * visibility flags, and replays thumbnail add, remove and update actions into a private list. Up
 * to three of the newest thumbnails are drawn in stacked frames, and visual states show selection,
 * mandatory, mouse-over and work-indicator status. A left click posts a level 2 control message
 * for the area type, and a right click asks the thumbnail bar to delete the newest thumbnail. As a
 * drag-drop target, the tile accepts only icon-presenter thumbnails whose area passes a match
 * rule.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using SiCommonGUI;

using VelleVan;
using VelleVan.Consts;

using FenraNo;
using FenraNo.Data;
using FenraNo.DragDrop;

using SiCommonGUI.Controls.SelectionList;

using SiCommonGUI.Controls.SelectionList.Thumbnail;

using SiCommonGUI.Helpers;

using SiCommonGUI.Controls.Enums;
using SiCommonGUI.Controls.BackgroundExtensions;


namespace SiCommonGUI.Controls
{
    public partial class SiCDockImageItemControl : UserControl, SiIDragDropTarget
    {
        #region Fields

        /// <summary>
        /// Do not access but after ValidateCommonMainWindow so that the reference is checked.
        /// </summary>
        private SiCCommonMainWindow _commonMainWindow;

        /// <summary>
        /// Kept in comparer order after every change, so the last entry is the newest and goes in
        /// the front frame. While it is empty, an obligatory area shows the MandatoryActive state.
        /// </summary>
        private readonly List<Acquire.SiCDockBarThumbnailInformation> _thumbnailList;

        /// <summary>
        /// Set by both mouse enter/leave and drag enter/leave, and read only by
        /// UpdateActivationState to choose between MouseOver and Normal.
        /// </summary>
        private bool _mouseOver;

        /// <summary>
        /// Remembers the last selection state, so it still applies when a later AcqAreaInfo leaves
        /// isSelected null. The Ignore value skips the activation state change altogether.
        /// </summary>
        private Acquire.SiEToggleActivationStates _activeState;

        #endregion

        /// <summary>
        /// dragData must be non-null, because GetType is called on it first. The check is on the
        /// exact type, so a subclass of SiCIconPresenterButtonThumbnail returns false.
        /// </summary>
        public virtual bool CanDrop(object dragData)
        {
            if (dragData.GetType() == typeof(SiCIconPresenterButtonThumbnail))
            {
                var dragElement = dragData as SiCIconPresenterButtonThumbnail;
                if (dragElement != null)
                {
                    // When the thumbnail area is ECAITT_BASED_ON_AREATYPE, the drop is allowed
                    // only onto a tile with the same area type. Any other thumbnail area value
                    // reverses the test and allows the drop only onto a tile of a different area
                    // type.
                    if (dragElement.ThumbnailInfo.m_eThumbnailArea == ECAIThumbnailArea.ECAITT_BASED_ON_AREATYPE)
                    {
                        return dragElement.ThumbnailInfo.m_eAcqArea == AcqAreaInfo.m_eAreaType;
                    }
                    else
                    {
                        return dragElement.ThumbnailInfo.m_eAcqArea != AcqAreaInfo.m_eAreaType;
                    }
                }
            }
            return false;
        }

        // A drag over the tile shows the same highlight as the mouse over it.
        public void OnDragEnter()
        {
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        /// <summary>
        /// Clears the drag highlight the same way a mouse leave does.
        /// </summary>
        public void OnDragLeave()
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }

        #region Dependency Properties
        
        public VelleVan.Consts.SiSAcqAreaInfo AcqAreaInfo
        {
            get { return (VelleVan.Consts.SiSAcqAreaInfo)GetValue(AcqAreaInfoProperty); }
            set { SetValue(AcqAreaInfoProperty, value); }
        }

        /// <summary>
        /// The callback runs when WPF sees the new value as different from the current one, so
        /// setting an equal value does not replay its thumbnail actions.
        /// </summary>
        public static readonly DependencyProperty AcqAreaInfoProperty =
            DependencyProperty.Register("AcqAreaInfo", typeof(VelleVan.Consts.SiSAcqAreaInfo), typeof(SiCDockImageItemControl),
                new FrameworkPropertyMetadata(new VelleVan.Consts.SiSAcqAreaInfo(),
                    new PropertyChangedCallback(AcqAreaInfoPropertyChanged)));

        /// <summary>
        /// Built once, when the type is first used, from Application.Current resources keyed "IDI_"
        /// plus the enum name, for example "IDI_ECAIAT_Head". A missing resource stores null, and
        /// SetIconBrush ignores null. Application.Current must exist by then.
        /// </summary>
        private static readonly Dictionary<ECAIAreaType, Brush> dictTypeToIconBrush = new Dictionary<ECAIAreaType, Brush>
        {
            {ECAIAreaType.ECAIAT_HipJointRightSimplified, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_HipJointRightSimplified.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_HipJointLeftSimplified, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_HipJointLeftSimplified.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_AnklePairsSimplified, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_AnklePairsSimplified.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_Angio, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_Angio.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_KneeJointRight, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_KneeJointRight.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_Head, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_Head.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_HandsPairs, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_HandsPairs.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_FootPairs, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_FootPairs.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_ElbowPairs, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_ElbowPairs.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_KneeJointLeft, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_KneeJointLeft.ToString()) as Brush},
            {ECAIAreaType.ECAIAT_AreaOfInterest, Application.Current.TryFindResource("IDI_" + ECAIAreaType.ECAIAT_AreaOfInterest.ToString()) as Brush}
             
        };

        /// <summary>
        /// Same lookup as the brushes, with the prefix "IDS_". Concatenating the enum calls its
        /// ToString, so the key form matches. A missing resource gives a null text.
        /// </summary>
        private static readonly Dictionary<ECAIAreaType, string> dictTypeToIconText = new Dictionary<ECAIAreaType, string>
        {
            {ECAIAreaType.ECAIAT_HipJointRightSimplified, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_HipJointRightSimplified) as string},
            {ECAIAreaType.ECAIAT_HipJointLeftSimplified, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_HipJointLeftSimplified) as string},
            {ECAIAreaType.ECAIAT_AnklePairsSimplified, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_AnklePairsSimplified) as string},
            {ECAIAreaType.ECAIAT_Angio, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_Angio) as string},
            {ECAIAreaType.ECAIAT_KneeJointRight, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_KneeJointRight) as string},
            {ECAIAreaType.ECAIAT_Head, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_Head) as string},
            {ECAIAreaType.ECAIAT_HandsPairs, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_HandsPairs) as string},
            {ECAIAreaType.ECAIAT_FootPairs, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_FootPairs) as string},
            {ECAIAreaType.ECAIAT_KneeJointLeft, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_KneeJointLeft) as string},
            {ECAIAreaType.ECAIAT_AreaOfInterest, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_AreaOfInterest) as string},
            {ECAIAreaType.ECAIAT_ElbowPairs, Application.Current.TryFindResource("IDS_" + ECAIAreaType.ECAIAT_ElbowPairs) as string}
            
        };

        static void AcqAreaInfoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCDockImageItemControl _this = sender as SiCDockImageItemControl;
            if (_this == null)
            {
                return;
            }

            // args.NewValue is cast directly, so the new value must be a SiSAcqAreaInfo.
            SiSAcqAreaInfo acqAreaInfo = (SiSAcqAreaInfo)args.NewValue;

            // Retrieve brush from area enum and set on icon
            Brush iconBrush = TranslateAreaTypeToIconBrush(acqAreaInfo.m_eAreaType);
            // A null brush for an unmapped area type leaves the current icon fill in place.
            _this.SetIconBrush(iconBrush);

            string iconText = TranslateAreaTypeToIconText(acqAreaInfo.m_eAreaType);
            // An unmapped area type gives an empty string, which blanks the label.
            _this.SetIconText(iconText);
            // take over initial states
            if (acqAreaInfo.isEnabled != null)
            {
                // Each nullable flag is applied only when it has a value. A null flag keeps the
                // control's current state.
                _this.IsEnabled = acqAreaInfo.isEnabled.Value;
            }
            if (acqAreaInfo.isSelected != null)
            {
                // The isSelected value itself is read again from AcqAreaInfo inside
                // UpdateActivationState.
                _this.UpdateVisualStates(true);
            }
            if (acqAreaInfo.isVisible != null)
            {
                _this.Visibility = acqAreaInfo.isVisible.Value ? Visibility.Visible : Visibility.Collapsed;
            }

            // Each entry is applied to _thumbnailList, which outlives the property value, so the
            // list gathers changes across successive AcqAreaInfo values instead of being replaced.
            foreach (var thumb in acqAreaInfo.m_thumbnailList)
            {
                switch (thumb.eMsgAction)
                {
                    case SiEMessageAction.actionAdd:
                        _this.AddThumbnail(thumb);
                        break;
                    case SiEMessageAction.actionRemove:
                        _this.RemoveThumbnail(thumb);
                        break;
                    case SiEMessageAction.actionUpdate:
                        _this.UpdateThumbnail(thumb);
                        break;
                    case SiEMessageAction.actionNone:
                        break;
                    default:
                        break;
                }
                // Sorting and refreshing run after each entry, not once after the loop, so the
                // frames and visual states update once per thumbnail action.
                _this.SortThumbnails();
                _this.RefreshThumbnailStack();
				
            }
        }

        public bool WorkIndicatorActivated
        {
            get { return (bool)GetValue(WorkIndicatorActivatedProperty); }
            set { SetValue(WorkIndicatorActivatedProperty, value); }
        }

        public static readonly DependencyProperty WorkIndicatorActivatedProperty =
            DependencyProperty.Register("WorkIndicatorActivated", typeof(bool), typeof(SiCDockImageItemControl),
                new PropertyMetadata(OnWorkIndicatorActivatedChanged));

        /// <summary>
        /// The cast assumes the source is this control. With no default in the metadata, the
        /// property starts false, which gives WorkIndicatorOff.
        /// </summary>
        static void OnWorkIndicatorActivatedChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SiCDockImageItemControl _this = source as SiCDockImageItemControl;
            _this.UpdateVisualStates(true);
        }

        #endregion Dependency Properties

        #region Private Properties

        /// <summary>
        /// The key is looked up in this order: the key the selection list manager holds for this
        /// control, then the GuiElementKey of a visual parent implementing SiISelectionList, then
        /// that of a data-context parent. It returns null if none of them has one.
        /// </summary>
        private VelleVan.Consts.SiCSelectionListKey ListKey
        {
            get
            {

                VelleVan.Consts.SiCSelectionListKey ret = SiCSelectionListManager.GetSelectionListKey(this);

                if (ret == null)
                {

                    SiISelectionList sl = SiCVisualTreeTools.FindParent(this, typeof(SiISelectionList), true) as SiISelectionList;

                    if (sl != null)
                    {

                        ret = sl.GuiElementKey;

                    }

                    if (ret == null && this.DataContext != null)
                    {

                        sl = SiCDataContext.FindParent(this.DataContext, typeof(SiISelectionList), true) as SiISelectionList;

                        if (sl != null)
                        {

                            ret = sl.GuiElementKey;

                        }

                    }

                }

                return ret;

            }

        }


        #endregion


        #region Protected Functions

        /// <summary>
        /// Forwards the data unchanged to the shared selection list manager instance.
        /// </summary>
        protected void SendResponse(VelleVan.Consts.SiSMessageWFASelectionListData data)
        {

            SiCSelectionListManager.Instance.Send(data);

        }

        #endregion

        #region Constructor
        /// <summary>
        /// The list must exist before InitializeComponent and any property callback can add to it.
        /// The middle and back frames and the fade-out stay hidden until RefreshThumbnailStack
        /// shows them.
        /// </summary>
        public SiCDockImageItemControl()
        {
            _thumbnailList = new List<Acquire.SiCDockBarThumbnailInformation>();
            InitializeComponent();
            this.Loaded += (sender, e) => OnLoaded(e);
            this.Unloaded += (sender, e) => OnUnloaded(e);

            FrameMiddle.Visibility = Visibility.Hidden;
            FrameBack.Visibility = Visibility.Hidden;
            FadeOut.Visibility = Visibility.Hidden;
        }
        #endregion
        #region Event handling

        /// <summary>
        /// ApplyTemplate runs first so the template's states exist before the refresh sets them.
        /// The mouse handlers are added here and removed in OnUnloaded, so a control that is loaded
        /// again is not subscribed twice.
        /// </summary>
        protected virtual void OnLoaded(RoutedEventArgs e)
        {

            ApplyTemplate();
            MouseEnter += Control_MouseEnter;
            MouseLeave += Control_MouseLeave;

            RefreshThumbnailStack();
        }

        protected virtual void OnUnloaded(RoutedEventArgs e)
        {
            MouseEnter -= Control_MouseEnter;
            MouseLeave -= Control_MouseLeave;
        }
        #endregion

        /// <summary>
        /// A new template starts in the Inactive state with no transition.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            VisualStateManager.GoToState(this, Acquire.SiEToggleActivationStates.Inactive.ToString(), false);
        }

        #region Event handling

        void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }

        /// <summary>
        /// The event is marked handled so parents do not act on the same click. The thumbnail bar
        /// view option is cleared only if the main window and its bottom extension are found, but
        /// the message is posted in every case.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            e.Handled = true;

            if (ValidateCommonMainWindow())
            {
                SiCBackgroundExtensionBottom extensionBottom = _commonMainWindow.BackgroundExtensionBottomInstance;

                if (extensionBottom != null)
                {
                    extensionBottom.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                }
            }

            SiCAPIMessageGUIAcqFieldControlLevel2 msg = new SiCAPIMessageGUIAcqFieldControlLevel2();
            msg.Post(AcqAreaInfo.m_eAreaType);

        }

        /// <summary>
        /// Only asks for the newest thumbnail to be deleted; the local list is not changed here.
        /// </summary>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            DeleteLastThumbnail();

            e.Handled = true;
        }
        #endregion
        #region Animation State
        /// <summary>
        /// go back to visual state user initial state after storyboard completed event was sent (set in xaml file)
        /// </summary>
        private void GoInitialState(object sender, EventArgs e)
        {
            // Named as a storyboard completion handler; it returns to the Init state without a
            // transition.
            VisualStateManager.GoToState(this, "Init", false);
        }

        /// <summary>
        /// Activation, mandatory and mouse-over states are set first, then the work indicator. The
        /// template is applied so these states can be found even before Loaded.
        /// </summary>
        private void UpdateVisualStates(bool useTransitions)
        {
            this.ApplyTemplate();
            UpdateActivationState(useTransitions);
            UpdateWorkIndicatorState(useTransitions);
        }

        private void UpdateWorkIndicatorState(bool useTransitions)
        {
            // With backgroundWorkerState fixed at true, true gives WorkIndicatorOn and false gives
            // WorkIndicatorOff.
            bool backgroundWorkerState = true;
            switch (WorkIndicatorActivated)
            {
                case false:
                    VisualStateManager.GoToState(this, "WorkIndicatorOff", useTransitions);
                    break;
                case true when (backgroundWorkerState == true):
                    VisualStateManager.GoToState(this, "WorkIndicatorOn", useTransitions);
                    break;
                default:
                    //safety
                    break;
            }
        }

        private void UpdateActivationState(bool useTransitions)
        {
            // The mandatory state is set on FrameFront, not on this control. For example, an
            // obligatory area with 0 thumbnails shows MandatoryActive, and after its first add it
            // switches to MandatoryInactive.
            if (AcqAreaInfo.m_isObligatory != null)
            {
                var currentMandatoryState = AcqAreaInfo.m_isObligatory.Value && _thumbnailList.Count == 0
                    ? "MandatoryActive"
                    : "MandatoryInactive";
                VisualStateManager.GoToState(FrameFront, currentMandatoryState, useTransitions);
            }

            if (AcqAreaInfo.isSelected != null)
            {
                if (AcqAreaInfo.isSelected.Value)
                {
                    // BringIntoView runs only on the change into Active, so later updates of an
                    // already selected tile do not scroll it again.
                    if (_activeState != Acquire.SiEToggleActivationStates.Active)
                    {
                        BringIntoView();
                    }
                    _activeState = Acquire.SiEToggleActivationStates.Active;
                }
                else
                {
                    _activeState = Acquire.SiEToggleActivationStates.Inactive;
                }
            }

            if (_activeState != Acquire.SiEToggleActivationStates.Ignore)
            {
                VisualStateManager.GoToState(this, _activeState.ToString(), useTransitions);
            }

            // Applied last, on every update, so the hover look follows _mouseOver whatever the
            // selection state is.
            var mouseOver = _mouseOver ? "MouseOver" : "Normal";
            VisualStateManager.GoToState(this, mouseOver, useTransitions);
        }

        #endregion Animation State

        #region Thumbnail Management

        //
        // Add a thumbnail to the stack. Update view will be done by RefreshThumbnailStack.
        //
        private void AddThumbnail(VelleVan.Consts.SiSThumbnailInfo thumb)
        {
            // Only appends. The caller sorts and refreshes afterwards.
            _thumbnailList.Add(new Acquire.SiCDockBarThumbnailInformation(thumb));
        }

        private void SortThumbnails()
        {
            // RefreshThumbnailStack relies on this order, since it always takes the last entries
            // as the newest.
            _thumbnailList.Sort(new Acquire.SiCDockBarThumbnailInformationSortComparer());
        }

        private void DeleteLastThumbnail()
        {
            int thumbnails = _thumbnailList.Count;
            if (thumbnails > 0)
            {
                // The thumbnail bar is searched for in the main window's visual tree and given the
                // newest entry's guid together with this tile's area type.
                SiCTilePresenterThumbBar hostControl = SiCWpfHelper.FindVisualChild<SiCTilePresenterThumbBar>(Application.Current.MainWindow);
                hostControl.DeleteItemForArea(_thumbnailList[thumbnails - 1].BmpGuid, AcqAreaInfo.m_eAreaType);
            }
        }

        private void RemoveThumbnail(Guid thumb)
        {
            // Removes only the first entry whose guid matches. The break is needed because going
            // on with the foreach after Remove would throw, as the list changed during
            // enumeration.
            foreach (var bitmapInformation in _thumbnailList)
            {
                if (bitmapInformation.BmpGuid.Equals(thumb))
                {
                    _thumbnailList.Remove(bitmapInformation);
                    break;
                }
            }
        }

        private void RemoveThumbnail(VelleVan.Consts.SiSThumbnailInfo thumb)
        {
            // new Guid throws FormatException on a malformed m_sGUID, while UpdateThumbnail skips
            // such an entry.
            RemoveThumbnail(new Guid(thumb.m_sGUID));
        }

        private void UpdateThumbnail(VelleVan.Consts.SiSThumbnailInfo thumb)
        {
            Guid id;
            // A guid that cannot be parsed, or one not in the list, leaves the list unchanged.
            // After an update the list is sorted again, because Update may change the sort
            // position.
            bool parseResult = Guid.TryParse(thumb.m_sGUID, out id);
            if (parseResult)
            {
                foreach (var bitmapInformation in _thumbnailList)
                {
                    if (bitmapInformation.BmpGuid.Equals(id))
                    {
                        bitmapInformation.Update(thumb);
                        SortThumbnails();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Frames map from the end of the list. With 5 thumbnails, the front shows index 4, the
        /// middle index 3 and the back index 2. With none, the front only has its image cleared and
        /// stays visible, while the middle and back frames collapse.
        /// </summary>
        private void RefreshThumbnailStack()
        {
            var length = _thumbnailList.Count;
            if (length == 0)
            {
                FrameFront.SetThumbImage(null);
                ResetThumbnailFrame(FrameMiddle);
                ResetThumbnailFrame(FrameBack);
            }
            else
            {
                if (length >= 1)
                {
                    var bmpInfoFront = _thumbnailList[length - 1];
                    ConfigureThumbnailFrame(FrameFront, bmpInfoFront);
                }
                else
                {
                    ResetThumbnailFrame(FrameFront);
                }

                if (length >= 2)
                {
                    var bmpInfoMid = _thumbnailList[length - 2];
                    ConfigureThumbnailFrame(FrameMiddle, bmpInfoMid);
                }
                else
                {
                    ResetThumbnailFrame(FrameMiddle);
                }

                if (length >= 3)
                {
                    var bmpInfoBack = _thumbnailList[length - 3];
                    ConfigureThumbnailFrame(FrameBack, bmpInfoBack);
                }
                else
                {
                    ResetThumbnailFrame(FrameBack);
                }
            }

            // Rotate is entered without a transition, then all other states are applied, also
            // without transitions.
            VisualStateManager.GoToState(this, "Rotate", false);
            UpdateVisualStates(false);
        }

        private static void ConfigureThumbnailFrame(SiCDockImageFrameControl ctrl, Acquire.SiCDockBarThumbnailInformation image)
        {
            // A frame is updated only if LoadImage succeeds. Otherwise it keeps its previous image
            // and visibility.
            if ((image != null) && (image.LoadImage()))
            {
                ctrl.SetThumbImage(image);
                ctrl.Visibility = Visibility.Visible;
            }
        }

        private static void ResetThumbnailFrame(SiCDockImageFrameControl ctrl)
        {
            ctrl.SetThumbImage(null);
            ctrl.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Thumbnail Presentation

        protected void SetIconBrush(Brush brush)
        {
            // A null brush is ignored, so both icon shapes keep their last fill.
            if (brush != null)
            {
                IconBehind.Fill = brush;
                IconForemost.Fill = brush;
            }
        }

        protected void SetIconText(string text)
        {
            textBlock.Text = text;
        }

        protected static Brush TranslateAreaTypeToIconBrush(ECAIAreaType type)
        {
            // Returns null for an area type with no entry, which SetIconBrush then ignores.
            if (dictTypeToIconBrush.ContainsKey(type))
            {
                return dictTypeToIconBrush[type];
            }
            return null;
        }

        protected static string TranslateAreaTypeToIconText(ECAIAreaType type)
        {
            // An area type with no entry gives an empty string, not null.
            if (dictTypeToIconText.ContainsKey(type))
            {
                return dictTypeToIconText[type];
            }
            return string.Empty;
        }
        #endregion

        //
        // Write Level 2 defines the message to set the field at control level 2.
        //
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Posts the same level 2 message for this area type as OnMouseLeftButtonUp, but does
            // not touch the thumbnail bar view option.
            SiCAPIMessageGUIAcqFieldControlLevel2 msg = new SiCAPIMessageGUIAcqFieldControlLevel2();
            msg.Post(AcqAreaInfo.m_eAreaType);
        }

        #region Helper Functions

        /// <summary>
        /// The main window is cached after the first success. The cast throws InvalidCastException
        /// if the main window is of another type. A null main window returns false, and the lookup
        /// is tried again on the next call.
        /// </summary>
        private bool ValidateCommonMainWindow()
        {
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
        #endregion //  Helper Functions
    }
}
