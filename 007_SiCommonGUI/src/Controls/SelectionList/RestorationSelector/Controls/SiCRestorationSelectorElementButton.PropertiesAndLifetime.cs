/*
 * Holds the property surface and load/unload handling of a restoration selector toggle button. It
 * turns IsChecked, GroupedState and, when IsSelectionLevelActive is set, SelectionLevel into a
 * nullable SelectionState, which it recomputes in OnApplyTemplate, OnUnchecked, OnIndeterminate
 * and the GroupedState and SelectionLevel callbacks. SetDependencyKeys registers step-menu
 * position keys for the element and its bridge items, aligns GroupedState for bridge buttons and
 * attaches a user notification helper. LoadedHandler and UnloadedHandler subscribe and unsubscribe
 * window, notification and subsystem-switch hooks, and the IsUnloaded flag makes LoadedHandler
 * redo the registrations after a reload.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using FenraNo;
using FenraNo.Base;
using FenraNo.CustomControls;
using FenraNo.Position;
using FenraNo.SelectionList;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Controls
{
    public partial class SiCRestorationSelectorElementButton : SiCToggleButton, INotifyPropertyChanged
    {
        #region Fields
        #endregion

        #region PROPERTIES 
        
        #region Visualisation
        /// <remarks>
        /// Bestimmt welche Konstruktionstätigkeit 
        /// </remarks>
        public VisualisationStates Visualisation
        {
            get { return (VisualisationStates)GetValue(VisualisationProperty); }
            set { SetValue(VisualisationProperty, value); }
        }

        /// <summary>
        /// A plain CLR property, not a dependency property, so changing it raises no callback; it
        /// only takes effect the next time SelectionState is recomputed, on template apply,
        /// uncheck, indeterminate or a SelectionLevel change.
        /// </summary>
        public bool IsSelectionLevelActive { get; set; }
        #endregion

        #region MillProgress
        /// <remarks>
        /// Bestimmt den MillProgress 
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MillProgress")]
        public double MillProgress
        {
            get { return (double)GetValue(MillProgressProperty); }
            set { SetValue(MillProgressProperty, value); }
        }

        /// <summary>
        /// Returns the incoming value unchanged, so this callback puts no range on MillProgress;
        /// any double, including negative or NaN, passes through.
        /// </summary>
        private static object MillProgressCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }
        #endregion

        #region MillProgressActive
        /// <summary>
        /// Defaults to false and has no change callback, so setting it only affects bindings and
        /// templates that read it.
        /// </summary>
        public static readonly DependencyProperty MillProgressActiveProperty =
            DependencyProperty.Register("MillProgressActive", typeof(bool), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false));

        /// <remarks>
        /// Steuert ob der MillProgress aktiv ist.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ist die MillProgressanzeige aktiv")]
        public bool MillProgressActive
        {
            get { return (bool)GetValue(MillProgressActiveProperty); }
            set { SetValue(MillProgressActiveProperty, value); }
        }
        #endregion

        #region Notification
        /// <remarks>
        /// Steuert den anzuzeigenden IFrame des Millings.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Notification")]
        public NotificationStates Notification
        {
            get { return (NotificationStates)GetValue(NotificationProperty); }
            set { SetValue(NotificationProperty, value); }
        }
        #endregion

        #region ExpandOnSelection

        /// <summary>
        /// Identified the ExpandOnSelection dependency property
        /// </summary>
        public static readonly DependencyProperty ExpandOnSelectionProperty =
          DependencyProperty.Register("ExpandOnSelection", typeof(bool),
          typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(false)
          {
              BindsTwoWayByDefault = false
          });

        /// <summary>
        /// Expand the Button if it gets selected
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ExpandOnSelection")]
        public bool ExpandOnSelection
        {
            get { return (bool)GetValue(ExpandOnSelectionProperty); }
            set { SetValue(ExpandOnSelectionProperty, value); }
        }

        #endregion

        #region GroupedState

        /// <summary>
        /// Defaults to None; each change goes through GroupedStatePropertyChanged to the virtual
        /// OnGroupedStatePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty GroupedStateProperty =
            DependencyProperty.Register("GroupedState", typeof(GroupedStates), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(GroupedStates.None, GroupedStatePropertyChanged));

        /// <summary>
        /// Objects of other types are ignored; a matching button forwards to the instance method so
        /// subclasses can override the reaction.
        /// </summary>
        private static void GroupedStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var RestorationSelectorButton = d as SiCRestorationSelectorElementButton;
            if (RestorationSelectorButton != null)
            {
                RestorationSelectorButton.OnGroupedStatePropertyChanged(e);
            }
        }

        /// <summary>
        /// Runs in two steps, leaving the old state, then entering the new one, and does not look
        /// at IsSelectionLevelActive or SelectionLevel.
        /// </summary>
        protected virtual void OnGroupedStatePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            GroupedStates OldValue = (GroupedStates)e.OldValue;

            // Leaving Grouped drops the forced true: unchecked gives false, indeterminate gives
            // null, and a checked button keeps its current value.
            if (OldValue == GroupedStates.Grouped)
            {
                if (IsChecked == false)
                {
                    this.SelectionState = false;
                }
                else if (IsChecked == null)
                {
                    this.SelectionState = null;
                }
            }
            // Example: going from Grouped to None while IsChecked is null first sets null, and the
            // second step leaves it, because IsChecked is not false; going from None to Grouped
            // while unchecked ends at true.
            GroupedStates NewValue = (GroupedStates)e.NewValue;

            if (NewValue == GroupedStates.Grouped)
            {
                this.SelectionState = true;
            }
            else if (IsChecked == false)
            {
                this.SelectionState = false;
            }
        }

        /// <summary>
        /// GroupedState
        /// </summary>
        public GroupedStates GroupedState
        {
            get { return (GroupedStates)GetValue(GroupedStateProperty); }
            set { SetValue(GroupedStateProperty, value); }
        }

        #endregion

        #region CanHaveSubItems
        #endregion

        #region SelectionState
        /// <summary>
        /// Gets or sets a Value indicating whether the SelectionState is applied.
        /// </summary>
        public bool? SelectionState
        {
            // Reads with "as bool?", so a value that is not a bool yields null instead of
            // throwing.
            get
            {
                return GetValue(SelectionStateProperty) as bool?;
            }
            set { SetValue(SelectionStateProperty, value); }
        }

        #endregion

        #region SelectionLevel
        /// <summary>
        /// The level only counts when the button is unchecked and level selection is active; there,
        /// none gives false and any other level gives true.
        /// </summary>
        private static void SelectionLevelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var RestorationSelectorButton = d as SiCRestorationSelectorElementButton;
            if (RestorationSelectorButton != null)
            {
                if ((RestorationSelectorButton.IsChecked == false) && RestorationSelectorButton.IsSelectionLevelActive)
                {
                    if (RestorationSelectorButton.SelectionLevel == SiESelectionLevel.none)
                    {
                        RestorationSelectorButton.SelectionState = false;
                    }
                    else
                    {
                        RestorationSelectorButton.SelectionState = true;
                    }
                }
                else
                {
                    RestorationSelectorButton.SelectionState = true;
                }
            }
        }

        #endregion

        #region RestorationElementId
        /// <summary>
        /// Uses a direct cast, so any DependencyObject that is not this button type throws
        /// InvalidCastException. The element's own position key is added first, then one key per
        /// connector view model.
        /// </summary>
        private static void SetDependencyKeys(DependencyObject d)
        {
            SiCRestorationSelectorElementButton selectorElementButton = (SiCRestorationSelectorElementButton)d;
            if (selectorElementButton.AllowSetStepMenuPositionKey)
            {
                SiCPositionAnchor.AddKey(selectorElementButton, new SiCStepMenuPositionKey(SiEMenuTarget.RestorationElement, SiEMenuTargetKind.InstanceSpecific, selectorElementButton.RestorationElementId), false);
            }

            // Connectors
            var connectors = SiCRestorationSelectorController.Instance.RestorationElementsModel.GetBridgeItems(selectorElementButton.RestorationElementId);
            if (connectors != null)
            {
                foreach (SiISelectionListItem itemConnector in connectors)
                {
                    // Items that are not SiCRestorationElementSelectorInfoViewModel are skipped,
                    // both for position keys and for notification targets.
                    SiCRestorationElementSelectorInfoViewModel viewModelConnector = itemConnector as SiCRestorationElementSelectorInfoViewModel;
                    if (viewModelConnector != null)
                    {
                        // Positionskeys aktiv?
                        if (selectorElementButton.AllowSetStepMenuPositionKey)
                        {
                            SiCPositionAnchor.AddKey(selectorElementButton, new SiCStepMenuPositionKey(SiEMenuTarget.RestorationElement, SiEMenuTargetKind.InstanceSpecific, viewModelConnector.RestorationElementID), true);
                        }

                        // UserNotificationHelper aktiv?
                        if (selectorElementButton.userNotificationHelper != null)
                        {
                            selectorElementButton.userNotificationHelper.AddTargetID(viewModelConnector.RestorationElementID);
                        }
                    }
                }
            }

            // Bridges
            if (selectorElementButton is SiCRestorationSelectorBridgeButton)
            {
                // For bridge buttons the grouped state comes from GetBridgeGroupedState and is
                // written only when it differs, so an unchanged state raises no GroupedState
                // callback.
                GroupedStates thisGroup = selectorElementButton.GroupedState;
                GroupedStates noStates = (selectorElementButton as SiCRestorationSelectorBridgeButton).GetBridgeGroupedState();
                if (!noStates.Equals(thisGroup))
                {
                    // SetCurrentValue changes the effective value without replacing an existing
                    // binding or local value on GroupedState; the change still runs
                    // OnGroupedStatePropertyChanged and so updates SelectionState.
                    selectorElementButton.SetCurrentValue(SiCRestorationSelectorElementButton.GroupedStateProperty, noStates);
                }
            }

            // UserNotificationHelper (erst am Ende prüfen, da ggf. Targets anderweitig bereits hinzugefügt wurden)
            if (selectorElementButton.userNotificationHelper == null)
            {
                // Only items of type SiCRestorationElementSelectorInfoComparableViewModel with the
                // same id count; without such an item no helper is looked up and
                // UserNotificationHelper stays null.
                bool hasViewModel = 
                    (from model in SiCRestorationSelectorController.Instance.RestorationElementsModel.Items.OfType<SiCRestorationElementSelectorInfoComparableViewModel>()
                    where model.RestorationElementID == selectorElementButton.RestorationElementId
                    select model).Any();

                if (hasViewModel)
                {
                    // The helper is looked up per element id for the mechanical area; a null
                    // result leaves the button without a helper.
                    var helper = SiCUserNotificationHelper.GetInstanceById(selectorElementButton.RestorationElementId, EUserNotificationTargetArea.MechanicalArea);
                    if (helper != null)
                    {
                        if (selectorElementButton.userNotificationHelper != null)
                        {
                            //Alten UserNotificationHelper freigeben 
                            selectorElementButton.userNotificationHelper.NotificationChangedEvent -= selectorElementButton.OnNotificationChanged;
                        }

                        // The button stores the helper, listens for its notification changes and
                        // registers the pre-switch callback. Raising PropertyChanged lets bindings
                        // on the UserNotificationHelper property read the new instance.
                        selectorElementButton.userNotificationHelper = helper;

                        helper.NotificationChangedEvent += selectorElementButton.OnNotificationChanged;
                        helper.AddBeforeSubSystemSwitchDelegate(selectorElementButton.DoCallBeforeSubSystemSwitch);
                        selectorElementButton.OnPropertyChanged("UserNotificationHelper");
                    }
                }
            }
        }

        /// <summary>
        /// RestorationElementId
        /// </summary>
        public string RestorationElementId
        {
            // Serves as the key for the element's position key, the bridge item lookup, the view
            // model match and the notification helper lookup in SetDependencyKeys, and as the
            // element id in the message sent before a subsystem switch.
            get { return (string)GetValue(RestorationElementIdProperty); }
            set { SetValue(RestorationElementIdProperty, value); }
        }
        #endregion

        #region Text
        #endregion

        #region ImageSource
        /// <summary>
        /// Imagesource for the button
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        #endregion

        #region ShowToolTip
        /// <summary>
        /// Show the ToolTip or not
        /// </summary>
        public bool ShowToolTip
        {
            get { return (bool)GetValue(ShowToolTipProperty); }
            set { SetValue(ShowToolTipProperty, value); }
        }

        #endregion

        #region UserNotificationHelper

        /// <summary>
        /// Read-only; in this code the backing field is assigned only in SetDependencyKeys, so it
        /// reads null until a helper has been attached.
        /// </summary>
        public SiCUserNotificationHelper UserNotificationHelper
        {
            get { return userNotificationHelper; }
        }

        #endregion

        #region SetStepMenuPositionKey
        /// <remarks>
        /// Even if this is true, the key must have been created.
        /// </remarks>
        public bool AllowSetStepMenuPositionKey
        {
            // Gates both AddKey calls in SetDependencyKeys; when false, no position keys are added
            // for the element or its connectors.
            get { return (bool)GetValue(AllowSetStepMenuPositionKeyProperty); }
            set { SetValue(AllowSetStepMenuPositionKeyProperty, value); }
        }

        #endregion

        #region ShowFlyout
        /// <remarks>
        /// Steuert ob das Flyout angezeigt werden soll.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Steuert ob das Flyout angezeigt werden soll.")]
        public bool ShowFlyout
        {
            get { return (bool)GetValue(ShowFlyoutProperty); }
            set { SetValue(ShowFlyoutProperty, value); }
        }
        #endregion

        #region MillProgressDescriptionText
        public static readonly DependencyProperty MillProgressDescriptionTextProperty =
            DependencyProperty.Register("MillProgressDescriptionText", typeof(string), typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(null));

        /// <remarks>
        /// Bestimmt den Text der angezeigt wird.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Zeigt die Estimation Zeit des Millings")]
        public string MillProgressDescriptionText
        {
            get { return (string)GetValue(MillProgressDescriptionTextProperty); }
            set { SetValue(MillProgressDescriptionTextProperty, value); }
        }
        #endregion

        #region MillProgressHeader
        /// <remarks>
        /// Bestimmt den Header der angezeigt wird.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an ob geschleift oder gefräßt wird")]
        public string MillProgressHeader
        {
            get { return (string)GetValue(MillProgressHeaderProperty); }
            set { SetValue(MillProgressHeaderProperty, value); }
        }
        #endregion

        #region IsConnector
        /// <remarks>
        /// Gibt an, ob es sich bei diesem Button um einen Connector handelt.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob es sich bei diesem Button um einen Connector handelt.")]
        public bool IsConnector
        {
            get { return (bool)GetValue(IsConnectorProperty); }
            set { SetValue(IsConnectorProperty, value); }
        }
        #endregion

        #region IsRestorationElement
        /// <remarks>
        /// Gibt an, ob es sich bei diesem Button um ein RestorationElement handelt.
        /// </remarks>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob es sich bei diesem Button um ein RestorationElement handelt.")]
        public bool IsRestorationElement
        {
            get { return (bool)GetValue(IsRestorationElementProperty); }
            set { SetValue(IsRestorationElementProperty, value); }
        }
        #endregion
        #endregion

        #region private/protected functions
        #endregion


        #region Events / Delegates
        #endregion

        #region Constructor
        /// <summary>
        /// Overriding DefaultStyleKey makes WPF look up the theme style keyed by this type instead
        /// of the style of the toggle button base class.
        /// </summary>
        static SiCRestorationSelectorElementButton() 
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCRestorationSelectorElementButton), new FrameworkPropertyMetadata(typeof(SiCRestorationSelectorElementButton)));
        }

        /// <summary>
        /// Sets the first SelectionState once the template exists, using one of two rule sets
        /// depending on IsSelectionLevelActive.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // With level selection active the result is never null: checked, or level simple or
            // grouped, gives true and anything else gives false.
            if (IsSelectionLevelActive)
            {
                if(IsChecked == true || SelectionLevel == SiESelectionLevel.simple || SelectionLevel == SiESelectionLevel.grouped)
                {
                    SelectionState = true;
                }
                else
                {
                    SelectionState = false;
                }
            }
            else
            {
                if (IsChecked == true || GroupedState == GroupedStates.Grouped)
                {
                    SelectionState = true;
                }
                else if (IsChecked == false)
                {
                    SelectionState = false;
                }
                else
                {
                    SelectionState = null;
                }
            }
        }

        private void LoadedHandler(object sender, RoutedEventArgs e)
        {
            // After a reload, restore the registrations that UnloadedHandler removed.
            if (IsUnloaded)
            {
                // The pre-switch delegate and the keys were removed in UnloadedHandler;
                // SetDependencyKeys re-adds the position keys cleared by ClearAnchors and may
                // attach a helper.
                if (this.userNotificationHelper != null)
                {
                    this.userNotificationHelper.AddBeforeSubSystemSwitchDelegate(DoCallBeforeSubSystemSwitch);
                }
                SetDependencyKeys(this);
            }
            if (this.userNotificationHelper != null)
            {
                // Removing the handler before adding it keeps repeated Loaded events from
                // subscribing OnNotificationChanged more than once.
                this.userNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;
                this.userNotificationHelper.NotificationChangedEvent += OnNotificationChanged;
            }
            // A checked button that loads outside the visible area is scrolled into view.
            CheckForBringIntoView();

            // The window is cached so UnloadedHandler can detach the SizeChanged handler from the
            // same instance.
            _parentWindow = Window.GetWindow(this);
            if (_parentWindow != null)
            {
                this._parentWindow.SizeChanged += ParentWindow_SizeChanged;
            }
            // Removed again in UnloadedHandler.
            InstanceCreated += SiCRestorationSelectorElementButton_InstanceCreated;

            // Only after the first Unloaded does the next Loaded run the re-registration block
            // above.
            IsUnloaded = false;
        }
        private void UnloadedHandler(object sender, RoutedEventArgs e)
        {
            if (this.userNotificationHelper != null)
            {
                // A notification dialog still shown for this helper is marked as hidden before the
                // button leaves the tree.
                if (this.userNotificationHelper.CurrentNotificationDialogVisible)
                {
                    this.userNotificationHelper.CurrentNotificationDialogVisible = false;
                }
                this.userNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;
                // Without this, the helper would still hold the delegate and call
                // DoCallBeforeSubSystemSwitch for a button that is no longer loaded.
                this.userNotificationHelper.RemoveBeforeSubSystemSwitchDelegate(DoCallBeforeSubSystemSwitch);
            }

            // Key vom Popup entfernen
            SiCPositionAnchor.ClearAnchors(this);

            // Detaching the handler and dropping the reference keeps the window from holding this
            // button through its event.
            if (_parentWindow != null)
            {
                this._parentWindow.SizeChanged -= ParentWindow_SizeChanged;
                this._parentWindow = null;
            }
            InstanceCreated -= SiCRestorationSelectorElementButton_InstanceCreated;

            // Tells the next LoadedHandler to restore the helper delegate and the position keys.
            IsUnloaded = true;
        }
        #endregion

        #region Callbacks

        /// <summary>
        /// A resized window can push a checked button out of view, so the visibility check runs
        /// again.
        /// </summary>
        private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CheckForBringIntoView();
        }

        #endregion

        /// <summary>
        /// Raises PropertyChanged for the UserNotificationHelper when the notification changes
        /// </summary>
        private void OnNotificationChanged(object sender, SiCShowUserNotificationEventArgs args)
        {
            OnPropertyChanged("UserNotificationHelper");
        }

        /// <summary>
        /// Builds a selection message for this element, marked as a user command on the restoration
        /// component selector with tab change disallowed, and sends it through the selection list
        /// manager. The helper calls it through the pre-switch delegate registered in
        /// SetDependencyKeys and LoadedHandler.
        /// </summary>
        private void DoCallBeforeSubSystemSwitch(SiSUserNotificationData data)
        {
            SiSMessageWFASelectionListData tempSelectionListData = new SiSMessageWFASelectionListData();
            tempSelectionListData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.RestorationComponentSelector);
            tempSelectionListData.selectionClickType = SiESelectionClickType.SelectionByUserCommand;
            tempSelectionListData.m_sRestorationElementID = this.RestorationElementId;
            tempSelectionListData.m_bIsAllowTabChange = false;
            SiCSelectionListManager.Instance.Send(tempSelectionListData);
        }

        #region INotifyPropertyChanged Member
        #endregion
        /// <summary>
        /// The base call runs first so the Unchecked event is raised before SelectionState is
        /// adjusted.
        /// </summary>
        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);

            // Without level selection, Grouped keeps true and anything else gives false.
            if (!IsSelectionLevelActive)
            {
                if (GroupedState == GroupedStates.Grouped)
                {
                    SelectionState = true;
                }
                else
                {
                    SelectionState = false;
                }
            }
            else
            {
                if (SelectionLevel == SiESelectionLevel.none)
                {
                    SelectionState = false;
                }
            }
        }

        /// <summary>
        /// An indeterminate button stays selected when its level is grouped or simple, or, without
        /// level selection, when it is Grouped; otherwise it becomes null.
        /// </summary>
        protected override void OnIndeterminate(RoutedEventArgs e)
        {
            base.OnIndeterminate(e);

            if (IsSelectionLevelActive)
            {
                if (SelectionLevel == SiESelectionLevel.grouped || SelectionLevel == SiESelectionLevel.simple)
                {
                    SelectionState = true;
                }
                else
                {
                    SelectionState = null;
                }
            }
            else
            {
                if (GroupedState == GroupedStates.Grouped)
                {
                    SelectionState = true;
                }
                else
                {
                    SelectionState = null;
                }
            }
        }

        /// <summary>
        /// Only checked buttons are considered. A null PresentationSource means the button is not
        /// connected to a displayed visual tree, and PointToScreen would throw
        /// InvalidOperationException there.
        /// </summary>
        private void CheckForBringIntoView()
        {
            if (IsChecked == true)
            {
                var source = PresentationSource.FromVisual(this);

                if (source != null)
                {
                    // The top-left and top-right corners mark the horizontal extent of the button.
                    Point startPoint = new Point(0, 0);
                    Point endPoint = new Point(this.ActualWidth, 0);
                    Point startPointInWindow = this.PointToScreen(startPoint);
                    Point endPointInWindow = this.PointToScreen(endPoint);

                    // When the button sits inside a SiCScrollViewerBaseSmallButtons, the scroll
                    // viewer's content coordinates and render size are used instead of screen
                    // coordinates.
                    SiCScrollViewerBaseSmallButtons scrollViewer = SiCVisualTreeTools.FindParent<SiCScrollViewerBaseSmallButtons>(this);

                    Window HostProxyWindow = Window.GetWindow(this);
                    if (scrollViewer != null)
                    {
                        startPointInWindow = scrollViewer.TranslatePointToContent(startPoint, this); // ScrollViewerPoint;
                        endPointInWindow = scrollViewer.TranslatePointToContent(endPoint, this); // ScrollViewerPoint;
                        Size ContentRenderSize = scrollViewer.GetContentRenderSize();
                        // Example: with a content width of 500 and the button spanning X 450 to
                        // 560, the right edge 560 exceeds 500 and BringIntoView is called; a left
                        // edge below 0 triggers it as well.
                        if ((startPointInWindow.X < 0) || (endPointInWindow.X > ContentRenderSize.Width))
                        {
                            this.BringIntoView();
                        }
                    }
                    else if (HostProxyWindow != null)
                    {
                        // Without a scroll viewer, the screen X values from PointToScreen are
                        // compared directly with the window's ActualWidth.
                        if ((startPointInWindow.X < 0) || (endPointInWindow.X > HostProxyWindow.ActualWidth))
                        {
                            this.BringIntoView();
                        }
                    }
                }
            }
        }
    }
}
