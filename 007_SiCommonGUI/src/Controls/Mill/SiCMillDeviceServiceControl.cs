/*
 * Shows the device and service panel of a mill and turns user choices into responses posted as
 * level-3 API messages. The control owns a SiCMillDeviceServiceModel; whenever its item list
 * changes, the control adds itself to or removes itself from the configuration layer. It is in the
 * layer only while the model is visible and its current data is not a delete. Service button
 * clicks become a selection-list response carrying one service item. Two step-menu adapters are
 * built lazily: one fills the configuration menu from ActualData, and the other shows NewMillInfo
 * (busy or info text, flyout, title) and answers its buttons.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Controls.Mill.Status;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.TilePresenter;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.Commands;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Also implements INotifyPropertyChanged; callers raise PropertyChanged through
    /// InvokePropertyChanged.
    /// </summary>
    internal class SiCMillDeviceServiceControl : ItemsControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Both adapters stay null until their property is first read.
        /// </summary>
        private SiCStepMenuAdapter _stepMenuAdapter;
        private SiCStepMenuAdapter _alternateStepMenuAdapter;

        /// <summary>
        /// Create a device and service control.
        /// </summary>
        public SiCMillDeviceServiceControl()
        {
            // The model is created before the handlers are attached, and CheckVisibily runs once
            // at the end, so the control joins the configuration layer at once if the new model
            // already reports visible.
            DeviceServiceModel = new SiCMillDeviceServiceModel();
            DeviceServiceModel.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(Items_CollectionChanged);
            IsVisibleChanged += new DependencyPropertyChangedEventHandler(SiCMillDeviceServiceControl_IsVisibleChanged);
            CheckVisibily();
            ServiceButtonClickCommand = new SiCRelayCommand(OnButtonClick);
        }

        public static readonly DependencyProperty DeviceServiceModelProperty =
            DependencyProperty.Register("DeviceServiceModel", typeof(SiCMillDeviceServiceModel), typeof(SiCMillDeviceServiceControl));

        public SiCMillDeviceServiceModel DeviceServiceModel
        {
            get { return (SiCMillDeviceServiceModel)GetValue(DeviceServiceModelProperty); }
            set { SetValue(DeviceServiceModelProperty, value); }
        }

        /// <summary>
        /// Collapsed by default; StepMenu shows it while a wait indicator is being reported.
        /// </summary>
        public static readonly DependencyProperty FlyoutVisibilityProperty =
            DependencyProperty.Register("FlyoutVisibility", typeof(Visibility), typeof(SiCMillDeviceServiceControl),
            new FrameworkPropertyMetadata(Visibility.Collapsed));


        /// <summary>
        /// Für Fluent: Sichtbarkeit des FlyoutText
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Für Fluent: Stuert die FlyoutVisibility")]
        public Visibility FlyoutVisibility
        {
            get { return (Visibility)GetValue(FlyoutVisibilityProperty); }
            set { SetValue(FlyoutVisibilityProperty, value); }
        }

        /// <summary>
        /// StepMenu fills this with the info detail after line breaks are turned into spaces.
        /// </summary>
        public static readonly DependencyProperty FlyoutTextProperty =
            DependencyProperty.Register("FlyoutText", typeof(string), typeof(SiCMillDeviceServiceControl),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Der FlyoutText
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Für Fluent: Der Text im Flyout.")]
        public string FlyoutText
        {
            get { return (string)GetValue(FlyoutTextProperty); }
            set { SetValue(FlyoutTextProperty, value); }
        }

        /// <summary>
        /// Click-Command für Service-Buttons
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("ClickCommand fuer ServiceButton")]
        public SiCRelayCommand ServiceButtonClickCommand { get; private set; }

        private void OnButtonClick(object serviceItem)
        {

            // Builds a one-item response for the clicked tile; if the parameter is not a
            // SiCTilePresenterDeviceServiceItem, nothing is posted.
            SiCTilePresenterDeviceServiceItem item = serviceItem as SiCTilePresenterDeviceServiceItem;
            SiSConfigDeviceServiceItemInfo itemInfo = new SiSConfigDeviceServiceItemInfo();
            if (item != null)
            {
                itemInfo.m_eService = item.Service;
                itemInfo.m_eServiceType = item.ServiceType;
                // The toggle state is copied only for switch buttons; other service types leave
                // m_tsToggle at its default.
                if (item.ServiceType == SiEServiceType.EST_SwitchButton)
                {
                    itemInfo.m_tsToggle = item.IsToggle;
                }

                SiSNewMillSelectionListResponse newMillSelectionListResponse = new SiSNewMillSelectionListResponse();
                newMillSelectionListResponse.selectionListKey = DeviceServiceModel.ActualData.selectionListKey;
                newMillSelectionListResponse.aServiceItem = new SiSConfigDeviceServiceInfo();
                // The device type comes from the first entry of the current device list; with an
                // empty list it keeps its default value.
                if (DeviceServiceModel.ActualData.aDeviceServiceList.Count > 0)
                {
                    newMillSelectionListResponse.aServiceItem.m_eDeviceType = DeviceServiceModel.ActualData.aDeviceServiceList[0].m_eDeviceType;
                }

                // Only the clicked service goes into the list, not the model's full service list.
                newMillSelectionListResponse.aServiceItem.m_aServiceListe = new List<SiSConfigDeviceServiceItemInfo>();
                newMillSelectionListResponse.aServiceItem.m_aServiceListe.Add(itemInfo);
                var msg = new SiCAPIMessageGUINewMillSelectionListResponseLevel3(newMillSelectionListResponse);
                msg.Post();
            }
        }

        /// <summary>
        /// Created once on first read and reused afterwards.
        /// </summary>
        internal SiCStepMenuAdapter StepMenuAdapter
        {
            get
            {
                if (_stepMenuAdapter == null)
                    _stepMenuAdapter = CreateStepMenuAdapter();
                return _stepMenuAdapter;
            }
        }

        /// <summary>
        /// Created on first read like StepMenuAdapter, but visibility changes of the control are
        /// not passed to it.
        /// </summary>
        internal SiCStepMenuAdapter AlternateStepMenuAdapter
        {
            get
            {
                if (_alternateStepMenuAdapter == null)
                    _alternateStepMenuAdapter = CreateAlternateStepMenuAdapter();
                return _alternateStepMenuAdapter;
            }
        }

        protected SiCStepMenuAdapter CreateStepMenuAdapter()
        {
            return new MillStepMenu(this);
        }

        protected SiCStepMenuAdapter CreateAlternateStepMenuAdapter()
        {
            return new StepMenu(this);
        }
        /// <summary>
        /// Configuration step-menu adapter: adds the model's status message, applies button states
        /// from ActualData and answers button presses with a selection-list response.
        /// </summary>
        private class MillStepMenu : SiCMillConfigurationStepMenuAdapter
        {
            private SiCMillDeviceServiceControl _ctrl;

            public MillStepMenu(SiCMillDeviceServiceControl ctrl)
            {
                _ctrl = ctrl;
            }

            protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
            {
                // messagebox
                if (!_ctrl.DeviceServiceModel.ActualData.sStatusMessage.IsIgnore())
                {
                    menu.items.Add(new SiSMenuItem()
                    {
                        eMenuItemFunction = SiEMenuItemFunction.EMIF_InfoText,
                        eMsgAction = itemAction,
                        m_sGroupID = "eMIF_InfoText",
                        sData = _ctrl.DeviceServiceModel.ActualData.sStatusMessage,
                        isVisible = !string.IsNullOrEmpty(_ctrl.DeviceServiceModel.ActualData.sStatusMessage)
                    });

                }

                // buttons
                if (itemAction == SiEMessageAction.Item)
                {
                    // Button states are applied only for Item updates. isVisible and isEnabled
                    // override the menu button only when the message supplies a value: isVisible =
                    // false with isEnabled = null hides the button and keeps its enabled state.
                    List<SiSNewMillSelectionListButton> buttons = _ctrl.DeviceServiceModel.ActualData.aSelectionListButtons;
                    foreach (SiSNewMillSelectionListButton button in buttons)
                    {
                        var stepMenuButton = this.GetButton(button.eButtonType);
                        if (button.isVisible.HasValue)
                            stepMenuButton.IsVisible = button.isVisible.Value;
                        if (button.isEnabled.HasValue)
                            stepMenuButton.IsEnabled = button.isEnabled.Value;
                    }
                }
                // The base runs after this adapter's own rows and button states are in place.
                base.CreateAndUpdateMenuOverride(menu, itemAction);
            }

            protected override void OnMenuCreated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu)
            {
                base.OnMenuCreated(stepMenuProxy, menu);

                // A restoration element ID raises the menu to mill-device-interaction priority;
                // without one, the priority the base set stays.
                if (!string.IsNullOrEmpty(_ctrl.DeviceServiceModel.ActualData.sRestorationElementID))
                {
                    stepMenuProxy.Priority = SiEStepMenuPriorities.MillDeviceInteraction;
                }
            }

            protected override void SendRespond(SiENewMillSelectionListButtonType buttonType)
            {
                // Unlike OnButtonClick, this response carries the pressed button type and a
                // service info that has only its device type set, with no service list.
                SiSNewMillSelectionListResponse newMillSelectionListResponse = new SiSNewMillSelectionListResponse();
                newMillSelectionListResponse.selectionListKey = _ctrl.DeviceServiceModel.ActualData.selectionListKey;
                newMillSelectionListResponse.eButtonType = buttonType;
                newMillSelectionListResponse.aServiceItem = new SiSConfigDeviceServiceInfo();
                if (_ctrl.DeviceServiceModel.ActualData.aDeviceServiceList.Count > 0)
                {
                    newMillSelectionListResponse.aServiceItem.m_eDeviceType = _ctrl.DeviceServiceModel.ActualData.aDeviceServiceList[0].m_eDeviceType;
                }

                var msg = new SiCAPIMessageGUINewMillSelectionListResponseLevel3(newMillSelectionListResponse);
                msg.Post();
            }

            protected override SiCMenuKey CreateMenuKey()
            {
                // With a restoration element ID the menu is keyed by that element on the
                // process-data task bar. Without one, the key is unique to this adapter instance
                // and built from the type name and hash code, for example "MillStepMenu#12345678".
                // Both adapter classes follow this rule, so for one element ID they produce keys
                // with the same target, kind and ID.
                string restElementID = _ctrl.DeviceServiceModel.ActualData.sRestorationElementID;

                if (string.IsNullOrEmpty(restElementID))
                {
                    return new SiCMenuKey(SiEMenuTarget.EMT_ProcessDataTaskBar_Noname, SiEMenuTargetKind.EMTK_InstanceID, this.GetType().Name + "#" + this.GetHashCode());
                }
                else
                {
                    return new SiCMenuKey(SiEMenuTarget.EMT_ProcessDataTaskBar, SiEMenuTargetKind.EMTK_ElementID, restElementID);
                }
            }
        }

        /// <summary>
        /// Info step-menu adapter for NewMillInfo: shows busy or info text, drives the control's
        /// flyout, sets title and icon, and answers button presses with an info response.
        /// </summary>
        private class StepMenu : SiCNewMillStepMenuAdapter
        {
            private SiCMillDeviceServiceControl _ctrl;

            public StepMenu(SiCMillDeviceServiceControl ctrl)
                : base(true)
            {
                _ctrl = ctrl;
            }
            protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
            {
                // Only Group and Item updates touch the flyout and the info rows; other actions go
                // straight to the base.
                if (itemAction == SiEMessageAction.Group || itemAction == SiEMessageAction.Item)
                {
                    SiSNewMillInfoParams newMillInfo = _ctrl.DeviceServiceModel.NewMillInfo;
                    // The flyout is collapsed for every update that is not a wait indicator,
                    // including when no info is present.
                    if (newMillInfo == null || newMillInfo.eInfo != ENewMillInfoType.EMMIT_WaitIndicator)
                    {
                        _ctrl.SetCurrentValue(FlyoutVisibilityProperty, Visibility.Collapsed);
                    }
                    if (newMillInfo != null)
                    {
                        switch (newMillInfo.eInfo)
                        {
                            case ENewMillInfoType.EMMIT_WaitIndicator:
                                // In the Fluent style the busy row is left out and only the flyout
                                // shows the wait text; other styles show both.
                                if (SiCThemeSettings.CurrentControlStyle != EControlStyle.Fluent)
                                {
                                    menu.items.Add(new SiSMenuItem()
                                    {
                                        eMenuItemFunction = SiEMenuItemFunction.EMIF_BusyIndicator,
                                        eMsgAction = itemAction,
                                        m_sGroupID = "eMIF_WaitIndicator",
                                        sData = newMillInfo.sDetail
                                    });
                                }

                                _ctrl.SetCurrentValue(FlyoutVisibilityProperty, Visibility.Visible);
                                _ctrl.FlyoutText = ClearLineFeed(newMillInfo.sDetail);
                                break;
                            default:
                                // Other info types add a text row only when there is detail text.
                                if (!string.IsNullOrEmpty(newMillInfo.sDetail))
                                {
                                    menu.items.Add(new SiSMenuItem()
                                    {
                                        eMenuItemFunction = SiEMenuItemFunction.EMIF_InfoText,
                                        eMsgAction = itemAction,
                                        m_sGroupID = "eMIF_InfoText",
                                        sData = newMillInfo.sDetail
                                    });
                                }

                                break;
                        }
                    }
                }
                base.CreateAndUpdateMenuOverride(menu, itemAction);
            }

            /// <summary>
            /// Null or empty input is returned unchanged. CRLF is replaced first so that it becomes
            /// one space rather than two: "a\r\nb\nc" becomes "a b c".
            /// </summary>
            static string ClearLineFeed(string str)
            {
                if (string.IsNullOrEmpty(str))
                {
                    return str;
                }

                return str.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
            }

            protected override void OnMenuCreated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu)
            {
                base.OnMenuCreated(stepMenuProxy, menu);

                string equipmentName = null;
                // Any exception while the device is resolved is swallowed and leaves equipmentName
                // null.
                try
                {
                    var device = SiCMillStatusManager.Instance.Devices.GetDevice(_ctrl.DeviceServiceModel.NewMillInfo.keyContext.GetTargetIDUInt());
                    if (device != null)
                    {
                        equipmentName = device.DeviceName;
                    }
                }
                catch
                {
                }

                // A usable title from the info overrides the device name; if neither exists,
                // TitleLeft is set to null.
                if (!string.IsNullOrWhiteSpace(_ctrl.DeviceServiceModel.NewMillInfo.sTitle) && !_ctrl.DeviceServiceModel.NewMillInfo.sTitle.IsIgnore())
                {
                    equipmentName = _ctrl.DeviceServiceModel.NewMillInfo.sTitle;
                }

                // Title row data is written through the step-menu manager under the key of the
                // menu that was just created.
                SiCStepMenuManager.Instance.UpdateExdata(menu.menuKey, SiEMenuItemFunction.EMIF_Title, "TitleLeft", equipmentName);
                SiCStepMenuManager.Instance.UpdateExdata(menu.menuKey, SiEMenuItemFunction.EMIF_Title, "Icon", _ctrl.DeviceServiceModel.NewMillInfo.eDeviceType);

                if (!string.IsNullOrEmpty(_ctrl.DeviceServiceModel.ActualData.sRestorationElementID))
                {
                    stepMenuProxy.Priority = SiEStepMenuPriorities.MillDeviceInteraction;
                }
            }

            protected override uint GetUiButtons()
            {
                // Passes the current info's uiButtons through as is.
                return _ctrl.DeviceServiceModel.NewMillInfo.uiButtons;
            }

            protected override void SendRespond(ENewMillButtonType eNewMillButtonType)
            {
                SiSNewMillInfoResponse newMillInfoResponse = new SiSNewMillInfoResponse();
                // Echoes eInfo and keyContext of the current info, so the response names the same
                // info type and context as the request, together with the pressed button.
                newMillInfoResponse.eInfo = _ctrl.DeviceServiceModel.NewMillInfo.eInfo;
                newMillInfoResponse.eButtonType = eNewMillButtonType;
                newMillInfoResponse.keyContext = _ctrl.DeviceServiceModel.NewMillInfo.keyContext;

                var msg = new SiCAPIMessageGUINewMillShowMillInfoResponseLevel3(newMillInfoResponse);
                msg.Post();
            }

            protected override SiCMenuKey CreateMenuKey()
            {
                string restElementID = _ctrl.DeviceServiceModel.ActualData.sRestorationElementID;

                if (string.IsNullOrEmpty(restElementID))
                {
                    return new SiCMenuKey(SiEMenuTarget.EMT_ProcessDataTaskBar_Noname, SiEMenuTargetKind.EMTK_InstanceID, this.GetType().Name + "#" + this.GetHashCode());
                }
                else
                {
                    return new SiCMenuKey(SiEMenuTarget.EMT_ProcessDataTaskBar, SiEMenuTargetKind.EMTK_ElementID, restElementID);
                }
            }
        }

        void SiCMillDeviceServiceControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The menu is rebuilt after every visibility change of the control.
            StepMenuAdapter.IsVisible = IsVisible;
            StepMenuAdapter.UpdateMenu();
        }

        void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Re-evaluates layer membership whenever the model's items change.
            CheckVisibily();
        }

        private void CheckVisibily()
        {
            // Data that is absent counts as displayable here. The Contains checks keep the control
            // in the layer at most once and skip removal when it is not there.
            if (DeviceServiceModel.IsVisible && (DeviceServiceModel.ActualData == null || !DeviceServiceModel.ActualData.eMsgAction.Equals(SiEMessageAction.Delete)))
            {
                if (!SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Add(this);
                }
            }
            else
            {
                if (SiCConfigurationLayerManager.Instance.Items.Contains(this))
                {
                    SiCConfigurationLayerManager.Instance.Items.Remove(this);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot lead to calling null.
            PropertyChangedEventHandler propChange = PropertyChanged;
            if (propChange != null)
                propChange(this, e);
        }
    }
}
