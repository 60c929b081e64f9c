/*
 * Dock icon for one restoration element in a selection list. It merges partial RestorationInfo
 * updates into its own RestorationData. From that data it builds the tooth-number label, the icon
 * brush, and the bridge selector region in the parent Grid. Clicks become selection-list messages.
 * User notifications, busy state and mill progress are shown through visual states on DockIcon.
 * Handlers are attached in OnLoaded and removed in OnUnloaded, and instances sort by
 * RestorationData.m_uiSortIndex.
 */
using Newtonsoft.Json.Linq;
using VelleVan.Connectivity;
using VelleVan.Consts;
using VelleVan.Events;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ResourceHelper;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Position;
using SiCEvvovik_Framework.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SiCommonGUI.Controls
{
    public class SiCDockIconPresenterControlRestorationSelector : SiCDockIconPresenterControl, SiIOdontogramConsumer, IComparable, IComparable<SiCDockIconPresenterControlRestorationSelector>
    {
        /// <summary>
        /// Used by TranslateSubsystemToNotificationSubsystem so OnNotificationChanged can compare
        /// the active subsystem with a notification's subsystem; crown-and-bridge maps to
        /// RestorationSelector.
        /// </summary>
        private static Dictionary<ESubsystemMap, EUserNotificationSubsystem> dictSubsystemToNotificationSubsystem = new Dictionary<ESubsystemMap, EUserNotificationSubsystem>()
        {
            {ESubsystemMap.SUB_SYSTEM_ACQUISITION, EUserNotificationSubsystem.Acquisition},
            {ESubsystemMap.SUB_SYSTEM_DESIGN, EUserNotificationSubsystem.Design},
            {ESubsystemMap.SUB_SYSTEM_FINISHING, EUserNotificationSubsystem.Finishing},
            {ESubsystemMap.SUB_SYSTEM_INSERTION, EUserNotificationSubsystem.Insertion},
            {ESubsystemMap.SUB_SYSTEM_MILLING, EUserNotificationSubsystem.Milling},
            {ESubsystemMap.SUB_SYSTEM_PRESINTERING, EUserNotificationSubsystem.PreSintering},
            {ESubsystemMap.SUB_SYSTEM_CROWN_AND_BRIDGE, EUserNotificationSubsystem.RestorationSelector},
            {ESubsystemMap.SUB_SYSTEM_SPRAYING, EUserNotificationSubsystem.Spraying},
            {ESubsystemMap.SUB_SYSTEM_SINTERING, EUserNotificationSubsystem.Sintering},
            {ESubsystemMap.SUB_SYSTEM_STAINING, EUserNotificationSubsystem.Staining}
        };

        /// <summary>
        /// Every assignment goes through RestorationInfoPropertyChanged, which merges the new info
        /// into RestorationData instead of replacing it.
        /// </summary>
        public static readonly DependencyProperty RestorationInfoProperty = DependencyProperty.Register("RestorationInfo",
            typeof(SiSRestorationElementSelectorInfo), typeof(SiCDockIconPresenterControlRestorationSelector), new FrameworkPropertyMetadata(new SiSRestorationElementSelectorInfo(), new PropertyChangedCallback(RestorationInfoPropertyChanged)));
        public SiSRestorationElementSelectorInfo RestorationInfo
        {
            get => (SiSRestorationElementSelectorInfo)GetValue(RestorationInfoProperty);
            set => SetValue(RestorationInfoProperty, value);
        }

        private static void RestorationInfoPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCDockIconPresenterControlRestorationSelector;
            // The merge runs before GroupMode is taken over, and GroupMode is copied only when the
            // new value is a SiSListItemInfoBase.
            control.OnRestorationInfoChanged((SiSRestorationElementSelectorInfo)args.OldValue, (SiSRestorationElementSelectorInfo)args.NewValue);

            // take over the group mode of the new list item info
            if (args.NewValue is SiSListItemInfoBase item)
            {
                control.GroupMode = item.m_eGroupMode;
            }
        }
        /// <summary>
        /// The notification helper lives for the whole control lifetime; the double-click helper is
        /// created anew on every OnLoaded.
        /// </summary>
        protected SiCUserNotificationHelper _userNotificationHelper;
        protected SiCDoubleClickHelper _doubleClickHelper;

        // restoration element let handle all changes
        // contains ElementId => RestorationInfo.m_sRestorationElementID (string)
        // and all changes to the element itself
        public SiSRestorationElementSelectorInfo RestorationData = new SiSRestorationElementSelectorInfo();

        /// <summary>
        /// -1 means mill progress is hidden; otherwise it is the tenths bucket used to build
        /// "progressN" and "errorN" state names.
        /// </summary>
        private int _valueProgress = -1;

        /// <summary>
        /// Each field is copied only when newInfo carries a real value: not IGNORE, not the INVALID
        /// or NONE enum member, non-zero, or a nullable with HasValue. A partial update therefore
        /// keeps every other field. For example, info with tooth number 0 keeps the stored tooth
        /// number. The same rule means this path can never reset a field back to zero or invalid.
        /// isVisible, isSelected, isEnabled and m_bHighlight are not merged; the handlers read them
        /// straight from newInfo.
        /// </summary>
        private void OnRestorationInfoChanged(SiSRestorationElementSelectorInfo oldInfo, SiSRestorationElementSelectorInfo newInfo)
        {
            // because we reserve the restoration element and manage a bunch of properties by ourself
            // we will copy all changes to this RestorationData object

            // update element id if needed (IGNORE is used for other messages so only update if we realy have a value)
            if (!SiSStringTemplates.IsIgnore(newInfo.m_sRestorationElementID))
                RestorationData.m_sRestorationElementID = newInfo.m_sRestorationElementID;

            if (!SiSStringTemplates.IsIgnore(newInfo.m_sBridgeID))
                RestorationData.m_sBridgeID = newInfo.m_sBridgeID;

            // copy only used properties (because this is basically a restoration element representation object
            // but only used in this simple form of light state)
            if (newInfo.m_eType != EInterfaceRestorationType.ITYPE_INVALID)
                RestorationData.m_eType = newInfo.m_eType;

            if (newInfo.m_eDesignMode != EInterfaceRestorationDesignMode.IMODE_INVALID)
                RestorationData.m_eDesignMode = newInfo.m_eDesignMode;

            if (newInfo.m_eElementStatus != SiEDockBarElementStatus.EDBES_INVALID)
                RestorationData.m_eElementStatus = newInfo.m_eElementStatus;

            if (newInfo.m_nToothNumber != 0)
                RestorationData.m_nToothNumber = newInfo.m_nToothNumber;

            if (newInfo.m_uiMillingDeviceSerialNumber != 0)
                RestorationData.m_uiMillingDeviceSerialNumber = newInfo.m_uiMillingDeviceSerialNumber;

            if (newInfo.m_uiSortIndex != 0)
                RestorationData.m_uiSortIndex = newInfo.m_uiSortIndex;

            if (newInfo.m_nLastBridgeToothNumber != 0)
                RestorationData.m_nLastBridgeToothNumber = newInfo.m_nLastBridgeToothNumber;

            if (newInfo.m_isMultilayer.HasValue)
                RestorationData.m_isMultilayer = newInfo.m_isMultilayer;

            if (newInfo.m_eElementLayer != SiERestorationElementLayer.SiERESTORATIONELEMENTLAYERNONE)
                RestorationData.m_eElementLayer = newInfo.m_eElementLayer;

            if (newInfo.m_isBridgeSelected.HasValue)
                RestorationData.m_isBridgeSelected = newInfo.m_isBridgeSelected;

            if (newInfo.m_eBlankType != EBlankType.INVALID)
                RestorationData.m_eBlankType = newInfo.m_eBlankType;

            // Dispatch comes after the merge so both handlers see the updated RestorationData. The
            // create path also ends in OnDockItemInfoChanged.
            if (newInfo.eMsgAction == SiEMessageAction.MESSAGE_ACTION_CREATED)
            {
                OnDockItemInfoCreate(newInfo);
            }
            else
            {
                OnDockItemInfoChanged(newInfo);
            }

            // Workaround for iframework bug with pontics
            if (newInfo.m_bHighlight)
            {
                SetBuccalBounce();
            }
        }

        #region BusyState

        /// <summary>
        /// Changes are forwarded to SetBusyState, which switches between the busy wheel and the
        /// notification visuals.
        /// </summary>
        public static readonly DependencyProperty BusyStateProperty = DependencyProperty.Register("BusyState",
            typeof(bool), typeof(SiCDockIconPresenterControlRestorationSelector), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(BusyStatePropertyChanged)));

        public bool BusyState
        {
            get => (bool)GetValue(BusyStateProperty);
            set => SetValue(BusyStateProperty, value);
        }

        private static void BusyStatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var control = sender as SiCDockIconPresenterControlRestorationSelector;
            if (control != null)
            {
                bool newBusyState = (bool)args.NewValue;
                control.SetBusyState(newBusyState);
            }
        }

        #endregion BusyState

        /// <summary>
        /// Written in OnDockItemInfoChanged each time a non-zero tooth number arrives.
        /// </summary>
        private SiCOdontogramManager.SiEToothType _toothType;

        /// <summary>
        /// Refreshes only the front label after a numbering change, using the merged tooth number,
        /// and does nothing when that number is 0 or negative. Unlike OnDockItemInfoChanged it
        /// never shows a bridge range. If the manager maps the stored tooth to a non-zero N, the
        /// label becomes "N"; a 0 result or one of the four non-tooth types clears it.
        /// </summary>
        public virtual void OdontogramChanged(SiEOdontogramType newOdontogram)
        {
            // update tooth number of ui element
            // FinishingLine has a weird m_nToothNumber value -> use firstToothNo if FinishingLine
            if (this.RestorationData.m_nToothNumber > 0)
            {
                uint number = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)this.RestorationData.m_nToothNumber);
                if (number != 0 &&
                    this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_FINISHINGLINE &&
                    this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_ATTRIBUTES &&
                    this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_SELECTION &&
                    this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_REMAINING_ROOT)
                {
                    this.DockIcon.IconLabelFrontText = number.ToString();
                }
                else
                {
                    this.DockIcon.IconLabelFrontText = string.Empty;
                }
            }
        }

        #region ISelectionList

        /// <summary>
        /// Uses the key attached to this control first, then the key on the owning ItemsControl;
        /// returns null if neither has one.
        /// </summary>
        public SiCSelectionListKey ListKey
        {
            get
            {
                SiCSelectionListKey listKey = SiCSelectionListManager.GetSelectionListKey(this);
                if (listKey == null)
                {
                    var list = GetItemsControl();
                    if (list != null)
                    {
                        listKey = SiCSelectionListManager.GetSelectionListKey(list);
                    }
                }
                return listKey;
            }
        }

        /// <summary>
        /// Uses the ItemsControl that generated this control as its container; otherwise the
        /// logical parent if that is an ItemsControl; otherwise null.
        /// </summary>
        public ItemsControl GetItemsControl()
        {
            // der ItemsControl der SelectionList ist im selben logical Tree.
            var itemList = ItemsControl.ItemsControlFromItemContainer(this);
            if (itemList == null) itemList = LogicalTreeHelper.GetParent(this) as ItemsControl;
            return itemList;
        }

        #endregion ISelectionList

        public SiCDockIconPresenterControlRestorationSelector()
        {
            // The notification helper exists from construction on. Its handler is removed in
            // OnUnloaded and added again in OnLoaded.
            _userNotificationHelper = new SiCUserNotificationHelper(EUserNotificationTargetArea.BarArea, DoCallBeforeSubSystemSwitch);
            _userNotificationHelper.NotificationChangedEvent += OnNotificationChanged;

            // The DockIcon style is replaced only when the lookup yields a Style; otherwise
            // DockIcon keeps its own.
            object obj = TryFindResource("SiRDockIconPresenterTemplateRestorationSelector");
            if (obj is Style overriddenStyle)
            {
                this.DockIcon.Style = overriddenStyle;
            }
        }

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            // Removing before adding keeps exactly one subscription across repeated Loaded events.
            _userNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;
            _userNotificationHelper.NotificationChangedEvent += OnNotificationChanged;
            // A new helper is created on each load; the previous one's events were detached in
            // OnUnloaded.
            _doubleClickHelper = new SiCDoubleClickHelper(this);
            _doubleClickHelper.DoubleClick += DoubleClickHelper_DoubleClick;
            _doubleClickHelper.SingleClick += DoubleClickHelper_SingleClick;

            // check position key of this
            UpdateGroupId();
        }

        protected override void OnUnloaded(RoutedEventArgs e)
        {
            base.OnUnloaded(e);

            // After unload the icon no longer reacts to notifications or clicks until it is loaded
            // again.
            _userNotificationHelper.NotificationChangedEvent -= OnNotificationChanged;

            if (_doubleClickHelper != null)
            {
                _doubleClickHelper.DoubleClick -= DoubleClickHelper_DoubleClick;
                _doubleClickHelper.SingleClick -= DoubleClickHelper_SingleClick;
            }
        }

        /// <summary>
        /// For the four non-tooth types (finishing line, attributes, selection, remaining root)
        /// notification targets are cleared. For all other types they are tracked by bridge ID when
        /// the element belongs to a bridge, else by element ID. The position anchor is then keyed
        /// by element ID, and the normal change handling runs last.
        /// </summary>
        public void OnDockItemInfoCreate(SiSRestorationElementSelectorInfo info)
        {
            // watch element to raise waiting states
            if (info.m_eType != EInterfaceRestorationType.ITYPE_FINISHINGLINE &&
                info.m_eType != EInterfaceRestorationType.ITYPE_ATTRIBUTES &&
                info.m_eType != EInterfaceRestorationType.ITYPE_SELECTION &&
                info.m_eType != EInterfaceRestorationType.ITYPE_REMAINING_ROOT)
            {
                if (SiCRestorationElementHelper.IsBridgeElement(info.m_sRestorationElementID, info.m_sBridgeID))
                {
                    _userNotificationHelper.SetTargetID(info.m_sBridgeID);
                }
                else
                {
                    _userNotificationHelper.SetTargetID(info.m_sRestorationElementID);
                }
            }
            else
            {
                _userNotificationHelper.ResetTargetIDs();
            }

            // beim Erstellen Position-Anchor setzen etc. .
            SiCPositionAnchor.SetKey(this, new SiCStepMenuPositionKey(SiEMenuTarget.MENU_TARGET_PREPARATION_RESTORATION_ELEMENT, SiEMenuTargetKind.MENU_TARGET_KIND_IDENT, info.m_sRestorationElementID));
            // update inside changed method cause seams to be acceptable
            OnDockItemInfoChanged(info);
        }

        /// <summary>
        /// Visibility, selection, highlight and enabled come from info. Tooth numbers, type and
        /// icon come from the merged RestorationData, so OnRestorationInfoChanged must have merged
        /// first.
        /// </summary>
        public void OnDockItemInfoChanged(SiSRestorationElementSelectorInfo info)
        {
            // update group id (used if group info is not available in item info
            UpdateGroupId();

            // visible
            if (info.isVisible.HasValue)
            {
                this.Visibility = info.isVisible.Value ? Visibility.Visible : Visibility.Collapsed;

                // special handling for bridge if the info based element
                // is not visible and if this is a buildup the bridge should be hidden cause
                // all elements are hidden (only editor buildups might be available?)
                // we look for bridge event cause like this for all teeth only one event is needed
                if (!info.isVisible.Value && SiCRestorationElementHelper.IsBridgeElement(info.m_sRestorationElementID, info.m_sBridgeID))
                {
                    var selector = this.TryFindParent<SiCRestorationSelectorControl>();
                    if (selector != null)
                    {
                        foreach (var button in selector.GetButtonControlsForBridge(info.m_sBridgeID))
                        {
                            if (button.Visibility == Visibility.Visible)
                            {
                                // This returns from the whole method, so selection, enabled, label
                                // and icon are not updated for this info when a sibling is still
                                // visible.
                                return;
                            }
                        }

                        // we know that not one of our bridge buttons is visible -> hide bridge
                        SetBridgeSelected(false);
                    }
                }
            }

            // selected
            if (info.isSelected.HasValue)
            {
                this.Selected = info.isSelected.Value;
            }

            // highlighted
            if (info.m_bHighlight)
            {
                this.Highlight = info.m_bHighlight;
            }

            // enabled
            if (info.isEnabled.HasValue)
            {
                // The bridge selector region is enabled if any button of this element's bridge
                // reports isEnabled true; for an element outside a bridge it is always disabled.
                this.IsEnabled = info.isEnabled.Value;

                // special handling if we are colored by bridge selection
                // set visibility of selection with buttons of the bridge
                bool bridgeSelected = false;
                if (SiCRestorationElementHelper.IsBridgeElement(info.m_sRestorationElementID, this.RestorationData.m_sBridgeID))
                {
                    var selector = this.TryFindParent<SiCRestorationSelectorControl>();
                    if (selector != null)
                    {
                        foreach (var button in selector.GetButtonControlsForBridge(this.RestorationData.m_sBridgeID))
                        {
                            if (button.RestorationInfo.isEnabled == true)
                            {
                                bridgeSelected = true;
                            }
                        }
                    }
                }
                SetBridgeEnabled(bridgeSelected);
            }

            if (info.m_nToothNumber != 0)
            {
                this._toothType = SiCOdontogramManager.GetToothType((uint)info.m_nToothNumber);
            }

            // Example: if the manager maps the first tooth to 14 and the last bridge tooth to 16,
            // the label is "14 - 16". With only a first tooth it is "14". For the four non-tooth
            // types, or when the first number maps to 0, it is empty.
            string iconFrontText = @"";
            uint firstNumber = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)this.RestorationData.m_nToothNumber);
            uint lastNumber = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)this.RestorationData.m_nLastBridgeToothNumber);
            if (this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_FINISHINGLINE &&
                this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_ATTRIBUTES &&
                this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_SELECTION &&
                this.RestorationData.m_eType != EInterfaceRestorationType.ITYPE_REMAINING_ROOT)
            {
                if (firstNumber != 0 && lastNumber != 0)
                {
                    iconFrontText = $"{firstNumber} - {lastNumber}";
                }
                else if (firstNumber != 0)
                {
                    iconFrontText = $"{firstNumber}";
                }
            }

            DockIcon.IconLabelFrontText = iconFrontText;

            // The helper's returned name, prefixed with "IDI_", selects the image. DummyIcon45 is
            // used when that resource is missing. The result must be an ImageBrush for the cast.
            object dummyIcon = Application.Current.TryFindResource("DummyIcon45");
            string tooltipString = SiCRestorationElementsResourceNamesHelper.GetRestorationElementResource(
                    // Toothnumber or number of first tooth:
                    (uint)RestorationData.m_nToothNumber,
                    // Number of last tooth (only bridges)
                    (uint)RestorationData.m_nLastBridgeToothNumber,
                    // type:
                    RestorationData.m_eType,
                    // design mode:
                    RestorationData.m_eDesignMode,
                    // is multilayer:
                    RestorationData.m_isMultilayer ?? false,
                    // Element layer:
                    RestorationData.m_eElementLayer,
                    SiEImageType.ImageBrush);

            SetDockItemBrush((ImageBrush)(SiCRestorationElementsResourceNamesHelper.LoadResource("IDI_" + tooltipString) ?? dummyIcon));
        }

        /// <summary>
        /// Works only for bridge members and reads the raw RestorationInfo, not RestorationData. It
        /// climbs through ItemsPresenter ancestors until it finds one named "ItemsPresenter" and
        /// keys that one by bridge ID. The loop stops when no further ancestor exists. The bridge
        /// selector is shown afterwards even if no such presenter was found.
        /// </summary>
        private void UpdateGroupId()
        {
            if (SiCRestorationElementHelper.IsBridgeElement(this.RestorationInfo.m_sRestorationElementID, this.RestorationInfo.m_sBridgeID))
            {
                // is this an element in a bridge?
                // -> add position key to element if it is part of a bridge
                FrameworkElement parent = this;
                while (parent != null)
                {
                    parent = parent.TryFindParent<System.Windows.Controls.ItemsPresenter>();
                    if (parent != null && parent.Name == "ItemsPresenter")
                    {
                        SiCPositionAnchor.SetKey(parent, new SiCStepMenuPositionKey(SiEMenuTarget.MENU_TARGET_PREPARATION_RESTORATION_ELEMENT, SiEMenuTargetKind.MENU_TARGET_KIND_IDENT, this.RestorationInfo.m_sBridgeID));
                        break;
                    }
                }

                SetBridgeSelected(true);
            }
        }

        /// <summary>
        /// ApplyTemplate runs first so the template is in place before the nearest Grid ancestor's
        /// name scope is searched. A missing Grid or button is ignored.
        /// </summary>
        private void SetBridgeEnabled(bool enabled)
        {
            this.ApplyTemplate();

            var parent = this.TryFindParent<System.Windows.Controls.Grid>();
            if (parent != null)
            {
                var selectorButton = parent.FindName("BridgeSelectorRegion") as System.Windows.Controls.Button;
                if (selectorButton != null)
                {
                    selectorButton.IsEnabled = enabled;
                }
            }
        }

        /// <summary>
        /// Shows or hides the front region button and the back control together. The visual states
        /// are touched only when m_isBridgeSelected is known. Then the back control goes to
        /// Selected or Unselected. If the bridge is selected, each bridge button's DockIcon goes to
        /// "SelectedLabel". If not, each goes to "Unselected", except a button whose own isSelected
        /// is true.
        /// </summary>
        private void SetBridgeSelected(bool visible)
        {
            this.ApplyTemplate();

            var parent = this.TryFindParent<System.Windows.Controls.Grid>();
            if (parent != null)
            {
                var selectorButton = parent.FindName("BridgeSelectorRegion") as System.Windows.Controls.Button;
                if (selectorButton != null)
                {
                    // fist move to backside
                    selectorButton.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
                }

                var selectorBackButton = parent.FindName("BridgeSelectorRegionBack") as System.Windows.Controls.Control;
                if (selectorBackButton != null)
                {
                    // fist move to backside
                    selectorBackButton.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;

                    // then update visual state based on bridge state
                    if (RestorationInfo.m_isBridgeSelected != null)
                    {
                        selectorBackButton.ApplyTemplate();

                        VisualStateManager.GoToState(selectorBackButton,
                            RestorationInfo.m_isBridgeSelected == true ? "Selected" : "Unselected",
                            true);

                        var selector = this.TryFindParent<SiCRestorationSelectorControl>();
                        if (selector != null)
                        {
                            foreach (var button in selector.GetButtonControlsForBridge(this.RestorationInfo.m_sBridgeID))
                            {
                                if (this.RestorationInfo.m_isBridgeSelected == true)
                                {
                                    VisualStateManager.GoToState(button.DockIcon, "SelectedLabel", true);
                                }

                                if (button.RestorationInfo.isSelected.HasValue)
                                {
                                    if (this.RestorationInfo.m_isBridgeSelected != true && button.RestorationInfo.isSelected != true)
                                    {
                                        VisualStateManager.GoToState(button.DockIcon, "Unselected", true);
                                    }
                                }
                                else
                                {
                                    if (this.RestorationInfo.m_isBridgeSelected != true)
                                    {
                                        VisualStateManager.GoToState(button.DockIcon, "Unselected", true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passed to the notification helper in the constructor. It sends a single-click selection
        /// for this element with tab change disallowed.
        /// </summary>
        protected void DoCallBeforeSubSystemSwitch(SiSUserNotificationData data)
        {
            SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData();
            messageData.selectionListKey = ListKey;
            messageData.selectionClickType = SiESelectionClickType.SELECTION_CLICK_TYPE_SINGLE;
            messageData.m_sRestorationElementID = RestorationData.m_sRestorationElementID;
            messageData.m_bIsAllowTabChange = false;
            SiCSelectionListManager.Instance.Send(messageData);
        }

        protected void HandleMouseClicks(SiESelectionClickType clickType)
        {
            // An active notification takes precedence: the click only opens its dialog and no
            // selection message is sent.
            if (this._userNotificationHelper.IsCurrentNotificationActive)
            {
                this._userNotificationHelper.CurrentNotificationDialogVisible = true;
                return;
            }

            // Otherwise the milling progress does not disappear on the 3D milling unit
            if (_millingFinished)
            {
                // Progress 0 clears the finished latch and hides the progress before the selection
                // message goes out.
                SetMillProgressState(0, false);
            }

            SiSMessageWFASelectionListData messageData = new SiSMessageWFASelectionListData();
            messageData.selectionListKey = ListKey;
            messageData.selectionClickType = clickType;
            messageData.m_sRestorationElementID = RestorationData.m_sRestorationElementID;
            SiCSelectionListManager.Instance.Send(messageData);
        }

        protected void DoubleClickHelper_DoubleClick(object sender, SiCMouseButtonEventArgs e)
        {
            HandleMouseClicks(SiESelectionClickType.SELECTION_CLICK_TYPE_DOUBLE);
        }

        protected void DoubleClickHelper_SingleClick(object sender, SiCMouseButtonEventArgs e)
        {
            HandleMouseClicks(SiESelectionClickType.SELECTION_CLICK_TYPE_SINGLE);
        }

        /// <summary>
        /// Latch set once progress reaches 1.0. While set, further progress updates are ignored
        /// until a progress of 0 or less arrives.
        /// </summary>
        private bool _millingFinished = false;
        /// <summary>
        /// Remembered so the one-argument overload keeps the last shown or hidden choice.
        /// </summary>
        private bool _lastMillProgressVisibility = false;

        public void SetMillProgressState(double progress)
        {
            SetMillProgressState(progress, _lastMillProgressVisibility);
        }

        /// <summary>
        /// Progress of 0 or less resets the latch. A call that reaches 1.0 is still applied and
        /// then latches. Visible progress picks a tenths bucket: 0.37 gives 3, so the state is
        /// "progress3", and 1.0 gives "progress10". Hiding resets the bucket to -1. The visible
        /// flag also controls whether transitions animate.
        /// </summary>
        public void SetMillProgressState(double progress, bool visible)
        {
            if (progress <= 0)
            {
                this._millingFinished = false;
            }

            if (_millingFinished)
            {
                return;
            }

            if (progress >= 1.0)
            {
                _millingFinished = true;
            }

            //Setzen vom VisualStaten für den Progress
            if (visible)
            {
                VisualStateManager.GoToState(DockIcon, "MillProgressOn", visible);
                var control = (System.Windows.Controls.Button)DockIcon.Template.FindName("IconMillProgress", DockIcon);
                if (control != null)
                {
                    VisualStateManager.GoToState(control, "switchP", visible);
                    _valueProgress = (int)(progress * 10);
                    VisualStateManager.GoToState(control, "progress" + _valueProgress, visible);
                }
            }
            else
            {
                VisualStateManager.GoToState(DockIcon, "MillProgressOff", visible);
                _valueProgress = -1;
            }

            _lastMillProgressVisibility = visible;
        }

        /// <summary>
        /// When turning notifications on, the helper's CurrentNotificationEventArgs must be set,
        /// because its type and flags drive both the notification state and the flashing state.
        /// </summary>
        private void SetNotificationState(bool notification)
        {
            if (notification)
            {
                base.SetNotificationState(_userNotificationHelper.CurrentNotificationEventArgs.Data.eType);
                SetFlashingState(_userNotificationHelper.CurrentNotificationEventArgs.Data.eFlags);
            }
            else
            {
                base.SetNotificationState(EUserNotificationType.NONE);
            }
        }

        /// <summary>
        /// Does nothing when no notification is active.
        /// </summary>
        public void DoNotifyConfirm()
        {
            if (_userNotificationHelper.IsCurrentNotificationActive)
            {
                this._userNotificationHelper.ConfirmCurrentNotification();
                return;
            }
        }

        /// <summary>
        /// The notification is confirmed automatically when its subsystem equals the active
        /// subsystem and this element is selected. Otherwise, null args clear the notification and
        /// hide mill progress. Non-null args keep the current bucket but swap the progress icon:
        /// with bucket 4, USER_ERROR gives "switchE" and "error4", while any non-error, non-popup
        /// type gives "switchP" and "progress4". The notification visuals are switched on after
        /// that.
        /// </summary>
        protected void OnNotificationChanged(object sender, SiCShowUserNotificationEventArgs args)
        {
            // The raising helper replaces the stored one, so later calls use whichever helper
            // raised the event.
            _userNotificationHelper = (SiCUserNotificationHelper)sender;
            EUserNotificationSubsystem selection = TranslateSubsystemToNotificationSubsystem(SiCSubsystemManager.Instance.GetActiveSubsystem());
            if (args != null && RestorationInfo.isSelected.HasValue && selection == args.Data.eSubsystem && RestorationInfo.isSelected == true)
            {
                _userNotificationHelper.ConfirmCurrentNotification();
            }
            else
            {
                if (args != null)
                {
                    if (_valueProgress != -1)
                    {
                        var control = (System.Windows.Controls.Button)DockIcon.Template.FindName("IconMillProgress", DockIcon);

                        if (control != null)
                        {
                            if (args.Data.eType == EUserNotificationType.SYSTEM_ERROR ||
                                args.Data.eType == EUserNotificationType.USER_ERROR ||
                                args.Data.eType == EUserNotificationType.SYSTEM_POPUP ||
                                args.Data.eType == EUserNotificationType.USER_POPUP)
                            {
                                VisualStateManager.GoToState(control, "switchE", true);
                                VisualStateManager.GoToState(control, "error" + _valueProgress, true);
                            }
                            else
                            {
                                VisualStateManager.GoToState(control, "switchP", true);
                                VisualStateManager.GoToState(control, "progress" + _valueProgress, true);
                            }
                        }
                    }
                    SetNotificationState(true);
                }
                else
                {
                    SetNotificationState(false);
                    VisualStateManager.GoToState(DockIcon, "MillProgressOff", true);
                }
            }
        }

        /// <summary>
        /// Leaving the busy state restores the notification visuals when a notification is still
        /// active, otherwise it turns them off.
        /// </summary>
        private void SetBusyState(bool busy)
        {
            if (busy)
            {
                VisualStateManager.GoToState(DockIcon, "WheelOn", true);
            }
            else
            {
                if (_userNotificationHelper.IsCurrentNotificationActive)
                {
                    SetNotificationState(true);
                }
                else
                {
                    VisualStateManager.GoToState(DockIcon, "NotificationOff", true);
                }
            }
        }

        private void SetBuccalBounce()
        {
        }

        /// <summary>
        /// Subsystems without an entry map to NOT_DEFINED.
        /// </summary>
        public static EUserNotificationSubsystem TranslateSubsystemToNotificationSubsystem(ESubsystemMap itemType)
        {
            if (dictSubsystemToNotificationSubsystem.ContainsKey(itemType))
            {
                return dictSubsystemToNotificationSubsystem[itemType];
            }

            return EUserNotificationSubsystem.NOT_DEFINED;
        }

        /// <summary>
        /// Any argument that is not this control type throws InvalidCastException on the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((SiCDockIconPresenterControlRestorationSelector)obj);
        }

        public int CompareTo(SiCDockIconPresenterControlRestorationSelector other)
        {
            // Orders by sort index through unsigned subtraction cast to int: 5 vs 3 gives 2, and 3
            // vs 5 wraps to 4294967294, which becomes -2 after the unchecked cast.
            return (int)(this.RestorationData.m_uiSortIndex - other.RestorationData.m_uiSortIndex);
        }
    }
}
