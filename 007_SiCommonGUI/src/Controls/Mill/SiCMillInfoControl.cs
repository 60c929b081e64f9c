/*
 * Shows an information message about a mill and returns the user's answer. Assigning
 * MillInfoParams copies the title, detail and remember values into dependency properties and
 * rebuilds the step menu. ProcessProxyProgressCommand stores the latest progress values and
 * refreshes the menu. The nested StepMenu adapter reads both from the control when the menu is
 * built or updated. It picks wait, progress or info-text items by info type, or, in the Fluent
 * style, toggles the control's own work indicator instead. On a button press the adapter posts a
 * response with the button, the remember choice and the result text.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.StepMenu;
using SiCommonGUI.Controls.Mill.Extensions;
using SiCommonGUI.Controls.Mill.Status;
using FenraNo;
using WPFLocalizeExtension.Extensions;

namespace SiCommonGUI.Controls.Mill
{
    public class SiCMillInfoControl : SiCMillConfigurationStepMenuControl
    {
        #region StepMenuAdapter
        /// <summary>
        /// Menu adapter bound to one control. It reads MillInfoParams and _progressParams at the
        /// moment the menu is built, so both must be current before ReCreateMenu or UpdateMenu is
        /// called.
        /// </summary>
        private class StepMenu : SiCNewMillStepMenuAdapter
        {
            private SiCMillInfoControl _ctrl;

            public StepMenu(SiCMillInfoControl ctrl) : base(true)
            {
                _ctrl = ctrl;
            }

            /// <summary>
            /// For a new menu, the item depends on the info type; for an update, only a progress
            /// item is added. In the Fluent style no items are added here, and
            /// WorkIndicatorVisibility is set on the control instead.
            /// </summary>
            protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
            {
                if (itemAction == SiEMessageAction.SI_EA_NEW)
                {
                    // Dereferenced without a null check, so MillInfoParams must be assigned before
                    // a menu is created.
                    var param = _ctrl.MillInfoParams;

                    switch (param.eInfo)
                    {
                        case ENewMillInfoType.SI_ESMG_MDL_UPDATE_waitIndicator:
                            // Non-Fluent styles get a wait-indicator item showing the detail text;
                            // Fluent shows the control's own work indicator.
                            if (SiCThemeSettings.CurrentControlStyle != EControlStyle.Fluent)
                            {
                                menu.items.Add(new SiSMenuItem
                                {
                                    eMsgAction = itemAction, // must be set
                                    eMenuItemFunction = SiEMenuItemFunction.eMIF_WaitIndicator,
                                    m_sGroupID = SiEMenuItemFunction.eMIF_WaitIndicator.ToString(),

                                    sData = param.sDetail
                                });
                            }
                            else
                            {
                                _ctrl.WorkIndicatorVisibility = Visibility.Visible;
                            }
                            break;

                        case ENewMillInfoType.SI_ESMG_MDL_lubricate1:
                        case ENewMillInfoType.SI_ESMG_MDL_lubricate2:
                        case ENewMillInfoType.SI_ESMG_MDL_wait_for_lubricate:
                        case ENewMillInfoType.SI_ESMG_MDL_lubricate_no:
                        case ENewMillInfoType.SI_ESMG_MDL_delube:
                            if (SiCThemeSettings.CurrentControlStyle != EControlStyle.Fluent)
                            {
                                // Null until the first progress command arrives; the item then
                                // starts with no text and progress 0.
                                var data = _ctrl._progressParams;

                                menu.items.Add(new SiSMenuItem
                                {
                                    eMsgAction = itemAction, // must be set
                                    eMenuItemFunction = SiEMenuItemFunction.eMIF_ProgressIndicator,
                                    m_sGroupID = SiEMenuItemFunction.eMIF_ProgressIndicator.ToString(),

                                    sData = data != null ? ClearLineFeed(data.sProgressInfo) : null,
                                    dData = data?.dProgress ?? 0 // double value
                                });
                            }
                            else
                            {
                                _ctrl.WorkIndicatorVisibility = Visibility.Collapsed;
                            }
                            break;

                        // Other info types show the detail text as an info item only when it is
                        // non-empty and the style is not Fluent.
                        default:
                            if (!string.IsNullOrEmpty(param.sDetail))
                            {
                                if (SiCThemeSettings.CurrentControlStyle != EControlStyle.Fluent)
                                {
                                    menu.items.Add(new SiSMenuItem
                                    {
                                        eMsgAction = itemAction, // must be set
                                        eMenuItemFunction = SiEMenuItemFunction.eMIF_InfoText,
                                        m_sGroupID = SiEMenuItemFunction.eMIF_InfoText.ToString(),

                                        sData = param.sDetail
                                    });
                                }
                            }
                            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Fluent)
                            {
                                // In Fluent, every other info type hides the work indicator.
                                // SI_ESMGT_MDL_URDY leaves it as it was, so a wait indicator shown
                                // earlier stays visible.
                                if (param.eInfo != ENewMillInfoType.SI_ESMGT_MDL_URDY)
                                {
                                    _ctrl.WorkIndicatorVisibility = Visibility.Collapsed;
                                }
                            }
                            break;
                    }
                }
                else if (itemAction == SiEMessageAction.SI_EA_UPDATE)
                {
                    // Update passes add a progress item only when progress data exists and the
                    // style is not Fluent.
                    var param = _ctrl._progressParams;

                    if (param != null && SiCThemeSettings.CurrentControlStyle != EControlStyle.Fluent)
                    {
                        menu.items.Add(new SiSMenuItem
                        {
                            eMsgAction = itemAction, // must be set
                            eMenuItemFunction = SiEMenuItemFunction.eMIF_ProgressIndicator,

                            sData = ClearLineFeed(param.sProgressInfo),
                            dData = param.dProgress
                        });
                    }
                }

                // The base implementation runs for every action, after any item added above.
                base.CreateAndUpdateMenuOverride(menu, itemAction);
            }
            /// <summary>
            /// https://stackoverflow.com/questions/9053552/removing-white-space-from-a-string
            /// </summary>
            private static string ClearLineFeed(string str)
            {
                if (string.IsNullOrEmpty(str)) {
                    return str;
                }

                // Replaces each line break with one space. The \r\n pair is handled first so it
                // becomes a single space: "Step 1\r\nStep 2\nDone" becomes "Step 1 Step 2 Done".
                // Null or empty input is returned unchanged.
                return str.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
            }

            /// <summary>
            /// Sets the menu header. The left title defaults to the device's name, looked up by the
            /// context key's target ID, and a usable sTitle replaces it. The device type is passed
            /// as the icon.
            /// </summary>
            protected override void OnMenuCreated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu)
            {
                base.OnMenuCreated(stepMenuProxy, menu);

                string titleLeft = null;
                // Any exception during the device lookup is swallowed and leaves titleLeft null,
                // so a failed lookup only loses the default title.
                try
                {
                    var device = SiCMillStatusManager.Instance.Devices.GetDevice(_ctrl.MillInfoParams.keyContext.GetTargetIDUInt());
                    if (device != null)
                    {
                        titleLeft = device.DeviceName;
                    }
                }
                catch
                {
                }

                // A title that is blank, or that SiSStringTemplates marks as ignore, keeps the
                // device name; any other title replaces it.
                if (!string.IsNullOrWhiteSpace(_ctrl.MillInfoParams.sTitle) && !SiSStringTemplates.IsIgnore(_ctrl.MillInfoParams.sTitle))
                {
                    titleLeft = _ctrl.MillInfoParams.sTitle;
                }

                // Both values go to the progress-indicator item's extra data under the keys
                // TitleLeft and Icon; titleLeft may still be null here.
                SiCStepMenuManager.Instance.UpdateExdata(menu.menuKey, SiEMenuItemFunction.eMIF_ProgressIndicator, "TitleLeft", titleLeft);
                SiCStepMenuManager.Instance.UpdateExdata(menu.menuKey, SiEMenuItemFunction.eMIF_ProgressIndicator, "Icon", _ctrl.MillInfoParams.eDeviceType);
            }

            /// <summary>
            /// The button set comes straight from the info params.
            /// </summary>
            protected override uint GetUiButtons()
            {
                return _ctrl.MillInfoParams.uiButtons;
            }

            /// <summary>
            /// Builds the response to a pressed button from the current params and control state,
            /// and posts it as a message.
            /// </summary>
            protected override void SendRespond(ENewMillButtonType eNewMillButtonType)
            {
                // Stays null unless the remember checkbox is visible, in which case its checked
                // state is sent.
                bool? remember = null;

                if (_ctrl.RememberVisibility == Visibility.Visible)
                {
                    remember = _ctrl.IsRememberChecked;
                }

                var param = new SiSNewMillInfoResponse
                {
                    eInfo = _ctrl.MillInfoParams.eInfo, 
                    eButtonType = eNewMillButtonType,
                    keyContext = _ctrl.MillInfoParams.keyContext,

                    tsRemember = remember,
                    sResult = _ctrl.ResultText
                };

                new SiCAPIMessageGUINewMillShowMillInfoResponseLevel3(param).Post();
            }

            /// <summary>
            /// The key text is the adapter's type name plus its hash code, for example
            /// "StepMenu#12345678", so separate adapter instances normally get different keys.
            /// </summary>
            protected override SiCMenuKey CreateMenuKey()
            {
                // Spezialkontext verwenden, damit PropertyChanged und Exdata korrekt an Adapter weitergeleitet werden
                // Im Konstruktor der Control ist die HashCode-Instanz noch nicht vorhanden.
                // Kommt die Control erst nach der Verwendung der Menukeys im Adapter wird die Control nicht angezeigt
                return new SiCMenuKey(SiEMenuTarget.eMT_MillDontTouchworkpiece1, SiEMenuTargetKind.eMTK_SingleMill, $"{this.GetType().Name}#{this.GetHashCode()}");
            }
        }
        #endregion

        #region Members

        /// <summary>
        /// Backing field for MillInfoParams; set through the property so that the view and the menu
        /// follow each change.
        /// </summary>
        private SiSNewMillInfoParams millInfoParams;
        /// <summary>
        /// Latest progress values, null until ProcessProxyProgressCommand first runs; StepMenu
        /// reads them for progress items.
        /// </summary>
        private SiSNewMillUpdateProgressParams _progressParams;
        #endregion

        #region Properties

        /// <summary>
        /// Every assignment, even of the same instance, refreshes the bound properties and
        /// recreates the menu. A null value throws in OnMillInfoParamsUpdated.
        /// </summary>
        public SiSNewMillInfoParams MillInfoParams
        {
            get { return millInfoParams;}
            set
            {
                millInfoParams = value;
                OnMillInfoParamsUpdated();
            }

        }

        [Category("Content")]
        [Description("Title")]
        protected string TitleMessageText
        {
            get { return (string) GetValue(TitleMessageTextProperty); }
            set { SetValue(TitleMessageTextProperty, value); }
        }
        /// <summary>
        /// The metadata sets an empty default, layout and render invalidation, no animation, and
        /// PropertyChanged as the default update trigger for bindings. The properties below follow
        /// the same pattern.
        /// </summary>
        protected static readonly DependencyProperty TitleMessageTextProperty =
           DependencyProperty.Register("TitleMessageText", typeof(string), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata("",
                   FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Status message")]
        protected string StatusMessageText
        {
            get { return (string) GetValue(StatusMessageTextProperty); }
            set { SetValue(StatusMessageTextProperty, value); }
        }
        /// <summary>
        /// Marked Inherits, so the value also propagates down the element tree.
        /// </summary>
        protected static readonly DependencyProperty StatusMessageTextProperty =
           DependencyProperty.Register("StatusMessageText", typeof(string), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata("",
                   FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender |
                   FrameworkPropertyMetadataOptions.Inherits,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Für Fluent: Workindicator Visibility")]
        protected Visibility WorkIndicatorVisibility
        {
            get { return (Visibility)GetValue(WorkIndicatorVisibilityProperty); }
            set { SetValue(WorkIndicatorVisibilityProperty, value); }
        }
        /// <summary>
        /// Defaults to Collapsed. Only the StepMenu adapter changes it, and only in the Fluent
        /// style.
        /// </summary>
        protected static readonly DependencyProperty WorkIndicatorVisibilityProperty =
           DependencyProperty.Register("WorkIndicatorVisibility", typeof(Visibility), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed,
                   FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender |
                   FrameworkPropertyMetadataOptions.Inherits,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Remember checkbox text")]
        protected string RememberText
        {
            get { return (string) GetValue(RememberTextProperty); }
            set { SetValue(RememberTextProperty, value); }
        }
        protected static readonly DependencyProperty RememberTextProperty =
           DependencyProperty.Register("RememberText", typeof(string), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata("",
                   FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Is remember checkbox enabled")]
        protected bool IsRememberEnabled
        {
            get { return (bool)GetValue(IsRememberEnabledProperty); }
            set { SetValue(IsRememberEnabledProperty, value); }
        }
        /// <summary>
        /// Enabled whenever the params carry a remember value at all, whether checked or not.
        /// </summary>
        protected static readonly DependencyProperty IsRememberEnabledProperty =
           DependencyProperty.Register("IsRememberEnabled", typeof(bool), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata(false,
                   FrameworkPropertyMetadataOptions.AffectsRender,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Is remember checkbox checked")]
        protected bool IsRememberChecked
        {
            get { return (bool)GetValue(IsRememberCheckedProperty); }
            set { SetValue(IsRememberCheckedProperty, value); }
        }
        protected static readonly DependencyProperty IsRememberCheckedProperty =
           DependencyProperty.Register("IsRememberChecked", typeof(bool), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata(false,
                   FrameworkPropertyMetadataOptions.AffectsRender,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Remember checkbox visiblity")]
        protected Visibility RememberVisibility
        {
            get { return (Visibility) GetValue(RememberVisibilityProperty); }
            set { SetValue(RememberVisibilityProperty, value); }
        }
        /// <summary>
        /// Hidden rather than Collapsed by default, so the checkbox keeps its layout space while
        /// invisible.
        /// </summary>
        protected static readonly DependencyProperty RememberVisibilityProperty =
           DependencyProperty.Register("RememberVisibility", typeof(Visibility), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata(Visibility.Hidden,
                   FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        [Category("Content")]
        [Description("Result text")]
        protected string ResultText
        {
            get { return (string) GetValue(ResultTextProperty); }
            set { SetValue(ResultTextProperty, value); }
        }
        /// <summary>
        /// Sent back as sResult when a button is pressed.
        /// </summary>
        protected static readonly DependencyProperty ResultTextProperty =
           DependencyProperty.Register("ResultText", typeof(string), typeof(SiCMillInfoControl),
               new FrameworkPropertyMetadata("",
                   FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender,
                   null, null, true, UpdateSourceTrigger.PropertyChanged));

        #endregion

        #region Constructors

        /// <summary>
        /// RegisterMessages is virtual, so an override in a derived class runs here, before that
        /// class's own constructor body.
        /// </summary>
        public SiCMillInfoControl()
        {
            RegisterMessages();
        }

        #endregion

        #region Methods

        protected void OnUnloaded(object sender, RoutedEventArgs args)
        {
            UnregisterMessages();
        }

        protected virtual void RegisterMessages()
        {
        }

        public virtual void UnregisterMessages()
        {
        }
        /// <summary>
        /// https://stackoverflow.com/questions/9053552/removing-white-space-from-a-string
        /// </summary>
        private static string ClearLineFeed(string str)
        {
            if (string.IsNullOrEmpty(str)) {
                return str;
            }

            // Same flattening as the adapter's copy; used here for the Fluent status text.
            return str.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// Copies the params into the dependency properties, then recreates the menu so that the
        /// adapter's new pass sees them.
        /// </summary>
        protected void OnMillInfoParamsUpdated()
        {
            TitleMessageText = MillInfoParams.sTitle;

            // Exceptional Text format
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Fluent)
            {
                // Only the Fluent style shows the detail here, flattened to one line; other styles
                // show it through menu items instead.
                StatusMessageText = ClearLineFeed(MillInfoParams.sDetail);
            }

            RememberText = MillInfoParams.sRemember;
            // tsRemember maps three ways: null gives a disabled, unchecked box; false gives an
            // enabled, unchecked one; true gives an enabled, checked one.
            IsRememberChecked = MillInfoParams.tsRemember == true;
            IsRememberEnabled = MillInfoParams.tsRemember != null;
            // sRemember must not be null, because its Length is read. An empty string hides the
            // checkbox, which also makes SendRespond report no remember choice.
            RememberVisibility = MillInfoParams.sRemember.Length > 0 ? Visibility.Visible : Visibility.Hidden;

            // Runs last, so the rebuilt menu reads the values set above.
            StepMenuAdapter.ReCreateMenu();
        }

        /// <summary>
        /// Stores the progress for the adapter's next update pass, then asks the adapter to update
        /// the menu.
        /// </summary>
        protected virtual void ProcessProxyProgressCommand(SiSNewMillUpdateProgressParams data)
        {
            _progressParams = data;
            StepMenuAdapter.UpdateMenu();
        }
        #endregion

        protected override SiCStepMenuAdapter CreateStepMenuAdapter()
        {
            // Each control creates its own adapter, which keeps a reference back to this control.
            return new StepMenu(this);
        }
    }
}
