/*
 * Shows up to two used burs from a selection-list message as bindable dependency properties, and
 * lets the user's choices go back out as a posted response. Assigning SelectionData runs
 * RefreshBySelectionData, which clears the bur slots, fills them from the message and then
 * rebuilds the step menu. The nested StepMenu adapter reads the same selectionData to add a status
 * item and apply per-button visibility and enabled overrides. Both a bur click and a menu button
 * press go through PrepareResponse, which reads the checked and visible properties together with
 * bur1Data and bur2Data. So the response only reflects what the most recent refresh put into those
 * fields.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using VelleVan;
using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.Mill
{
    public class SiCMillUsedBursSelectionControl : SiCMillConfigurationStepMenuControl
    {
        /// <summary>
        /// Set to null by a Show or Finished refresh.
        /// </summary>
        protected SiSNewMillSelectionListButton startBtnData;
        protected SiSNewMillSelectionListButton stopBtnData;

        /// <summary>
        /// Hold the first and second entries of aUsedBursList so that PrepareResponse can read
        /// their m_iBurID; they are null after a reset and stay null when the list is too short to
        /// fill the slot.
        /// </summary>
        protected SiSNewMillUsedBur bur1Data;
        protected SiSNewMillUsedBur bur2Data;

        #region dependency_properties
        /// <summary>
        /// Every property in this region is registered the same way: it affects parent arrange and
        /// render, has no change or coerce callback, prohibits animation, and bindings to it update
        /// their source on PropertyChanged. The CLR wrapper only casts GetValue and forwards to
        /// SetValue, so logic placed here would be bypassed by bindings.
        /// </summary>
        [Category("Content"), Description("Title")]
        protected string TitleMessageText
        {
            get => (string)GetValue(TitleMessageTextProperty);
            set => SetValue(TitleMessageTextProperty, value);
        }
        protected static readonly DependencyProperty TitleMessageTextProperty =
            DependencyProperty.Register("TitleMessageText", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Status message")]
        protected string StatusMessageText
        {
            get => (string)GetValue(StatusMessageTextProperty);
            set => SetValue(StatusMessageTextProperty, value);
        }
        protected static readonly DependencyProperty StatusMessageTextProperty =
            DependencyProperty.Register("StatusMessageText", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Name of bur #1")]
        protected string Bur1Name
        {
            get => (string)GetValue(Bur1NameProperty);
            set => SetValue(Bur1NameProperty, value);
        }
        protected static readonly DependencyProperty Bur1NameProperty =
            DependencyProperty.Register("Bur1Name", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Name of bur #2")]
        protected string Bur2Name
        {
            get => (string)GetValue(Bur2NameProperty);
            set => SetValue(Bur2NameProperty, value);
        }
        protected static readonly DependencyProperty Bur2NameProperty =
            DependencyProperty.Register("Bur2Name", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Starts as Hidden, and a refresh then sets Visible or Collapsed; PrepareResponse reports
        /// bur #1's ID only while this is exactly Visible.
        /// </summary>
        [Category("Content"), Description("Bur #1 visibility")]
        protected Visibility Bur1Visibility
        {
            get => (Visibility)GetValue(Bur1VisibilityProperty);
            set => SetValue(Bur1VisibilityProperty, value);
        }
        protected static readonly DependencyProperty Bur1VisibilityProperty =
            DependencyProperty.Register("Bur1Visibility", typeof(Visibility), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Same rule for bur #2: its ID goes into the response only while this is Visible.
        /// </summary>
        [Category("Content"), Description("Bur #2 visibility")]
        protected Visibility Bur2Visibility
        {
            get => (Visibility)GetValue(Bur2VisibilityProperty);
            set => SetValue(Bur2VisibilityProperty, value);
        }
        protected static readonly DependencyProperty Bur2VisibilityProperty =
            DependencyProperty.Register("Bur2Visibility", typeof(Visibility), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Is bur #1 enabled")]
        protected bool IsBur1Enabled
        {
            get => (bool)GetValue(IsBur1EnabledProperty);
            set => SetValue(IsBur1EnabledProperty, value);
        }
        protected static readonly DependencyProperty IsBur1EnabledProperty =
            DependencyProperty.Register("IsBur1Enabled", typeof(bool), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Is bur #2 enabled")]
        protected bool IsBur2Enabled
        {
            get => (bool)GetValue(IsBur2EnabledProperty);
            set => SetValue(IsBur2EnabledProperty, value);
        }
        protected static readonly DependencyProperty IsBur2EnabledProperty =
            DependencyProperty.Register("IsBur2Enabled", typeof(bool), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// PrepareResponse reads this together with Bur1Visibility and bur1Data, so all three must
        /// agree before bur #1's ID is sent.
        /// </summary>
        [Category("Content"), Description("Is bur #1 checked")]
        protected bool IsBur1Checked
        {
            get => (bool)GetValue(IsBur1CheckedProperty);
            set => SetValue(IsBur1CheckedProperty, value);
        }
        protected static readonly DependencyProperty IsBur1CheckedProperty =
            DependencyProperty.Register("IsBur1Checked", typeof(bool), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Is bur #2 checked")]
        protected bool IsBur2Checked
        {
            get => (bool)GetValue(IsBur2CheckedProperty);
            set => SetValue(IsBur2CheckedProperty, value);
        }
        protected static readonly DependencyProperty IsBur2CheckedProperty =
            DependencyProperty.Register("IsBur2Checked", typeof(bool), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Holds preformatted text, for example a fitness of 85 becomes "85 %".
        /// </summary>
        [Category("Content"), Description("Bur #1 fitness")]
        protected string Bur1Fitness
        {
            get => (string)GetValue(Bur1FitnessProperty);
            set => SetValue(Bur1FitnessProperty, value);
        }
        protected static readonly DependencyProperty Bur1FitnessProperty =
            DependencyProperty.Register("Bur1Fitness", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Bur #2 fitness")]
        protected string Bur2Fitness
        {
            get => (string)GetValue(Bur2FitnessProperty);
            set => SetValue(Bur2FitnessProperty, value);
        }
        protected static readonly DependencyProperty Bur2FitnessProperty =
            DependencyProperty.Register("Bur2Fitness", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Holds preformatted text that combines the milled minutes with the translated unit word.
        /// </summary>
        [Category("Content"), Description("Bur #1 milled time")]
        protected string Bur1MilledTime
        {
            get => (string)GetValue(Bur1MilledTimeProperty);
            set => SetValue(Bur1MilledTimeProperty, value);
        }
        protected static readonly DependencyProperty Bur1MilledTimeProperty =
            DependencyProperty.Register("Bur1MilledTime", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Bur #2 milled time")]
        protected string Bur2MilledTime
        {
            get => (string)GetValue(Bur2MilledTimeProperty);
            set => SetValue(Bur2MilledTimeProperty, value);
        }
        protected static readonly DependencyProperty Bur2MilledTimeProperty =
            DependencyProperty.Register("Bur2MilledTime", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Start button visiblity")]
        protected Visibility StartBtnVisibility
        {
            get => (Visibility)GetValue(StartBtnVisibilityProperty);
            set => SetValue(StartBtnVisibilityProperty, value);
        }
        protected static readonly DependencyProperty StartBtnVisibilityProperty =
            DependencyProperty.Register("StartBtnVisibility", typeof(Visibility), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Stop button visiblity")]
        protected Visibility StopBtnVisibility
        {
            get => (Visibility)GetValue(StopBtnVisibilityProperty);
            set => SetValue(StopBtnVisibilityProperty, value);
        }
        protected static readonly DependencyProperty StopBtnVisibilityProperty =
            DependencyProperty.Register("StopBtnVisibility", typeof(Visibility), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Unlike the bur flags, both button-enabled properties default to true; a Show or Finished
        /// refresh sets them to false.
        /// </summary>
        [Category("Content"), Description("Is start button enabled")]
        protected bool IsStartBtnEnabled
        {
            get => (bool)GetValue(IsStartBtnEnabledProperty);
            set => SetValue(IsStartBtnEnabledProperty, value);
        }
        protected static readonly DependencyProperty IsStartBtnEnabledProperty =
            DependencyProperty.Register("IsStartBtnEnabled", typeof(bool), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Is stop button enabled")]
        protected bool IsStopBtnEnabled
        {
            get => (bool)GetValue(IsStopBtnEnabledProperty);
            set => SetValue(IsStopBtnEnabledProperty, value);
        }
        protected static readonly DependencyProperty IsStopBtnEnabledProperty =
            DependencyProperty.Register("IsStopBtnEnabled", typeof(bool), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Start Button Text")]
        protected string StartBtnText
        {
            get => (string)GetValue(StartBtnTextProperty);
            set => SetValue(StartBtnTextProperty, value);
        }
        protected static readonly DependencyProperty StartBtnTextProperty =
            DependencyProperty.Register("StartBtnText", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        [Category("Content"), Description("Stop Button Text")]
        protected string StopBtnText
        {
            get => (string)GetValue(StopBtnTextProperty);
            set => SetValue(StopBtnTextProperty, value);
        }
        protected static readonly DependencyProperty StopBtnTextProperty =
            DependencyProperty.Register("StopBtnText", typeof(string), typeof(SiCMillUsedBursSelectionControl),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, System.Windows.Data.UpdateSourceTrigger.PropertyChanged));

        #endregion

        /// <summary>
        /// Starts as a fresh instance so that StepMenu and PrepareResponse have an object to read
        /// before any message has been assigned.
        /// </summary>
        protected SiSMessageGUINewMillSelectionListData selectionData = new SiSMessageGUINewMillSelectionListData();

        public SiSMessageGUINewMillSelectionListData SelectionData
        {
            get => selectionData;
            // Each assignment refreshes the control, even when the same instance is assigned
            // again; a null value throws, because the refresh reads eMsgAction straight away.
            set
            {
                selectionData = value;
                RefreshBySelectionData();
            }
        }


        /// <summary>
        /// Because RegisterMessages is virtual, an override in a subclass runs before that
        /// subclass's own constructor body has executed.
        /// </summary>
        public SiCMillUsedBursSelectionControl()
        {
            RegisterMessages();
        }

        /// <summary>
        /// Turns the current selectionData into property values. Show resets everything and then
        /// fills it; Finished resets and blanks the texts; any other action overwrites only the
        /// fields it touches.
        /// </summary>
        protected void RefreshBySelectionData()
        {
            // The reset lets a slot that is missing from a shorter new list stay collapsed and
            // unchecked. For actions other than Show and Finished it is skipped, so a slot that is
            // not overwritten keeps the previous message's values.
            if(selectionData.eMsgAction == SiEMessageAction.Show || selectionData.eMsgAction == SiEMessageAction.Finished)
            {
                Bur1Visibility = Visibility.Collapsed;
                IsBur1Enabled = false;
                Bur1Name = "";
                IsBur1Checked = false;
                Bur1Fitness = string.Empty;
                Bur1MilledTime = string.Empty;
                bur1Data = null;

                Bur2Visibility = Visibility.Collapsed;
                IsBur2Enabled = false;
                Bur2Name = "";
                IsBur2Checked = false;
                Bur2Fitness = string.Empty;
                Bur2MilledTime = string.Empty;
                bur2Data = null;

                StopBtnVisibility = StartBtnVisibility = Visibility.Collapsed;
                IsStartBtnEnabled = IsStopBtnEnabled = false;

                startBtnData = stopBtnData = null;

                StartBtnText = StopBtnText = "";
            }

            // Finished returns here, so the bur loop and the menu rebuild at the end never run for
            // it.
            if(selectionData.eMsgAction == SiEMessageAction.Finished)
            {
                TitleMessageText = StatusMessageText = "";
                return;
            }

            TitleMessageText = selectionData.sTitle;
            StatusMessageText = selectionData.sStatusMessage;

            // Counts slots, and only indexes 0 and 1 are mapped onto properties.
            int i = 0;

            foreach (SiSNewMillUsedBur b in selectionData.aUsedBursList)
            {
                // The unit word is looked up again for each bur and then used in both milled-time
                // strings.
                string minutesString = SiCLanguageManager.TranslateString("IDS_eMO_Minutes");

                if (i == 0)
                {
                    bur1Data = b;
                    Bur1Name = b.m_sBurName;

                    Bur1Fitness = string.Format("{0} %", b.m_uiFitness);
                    // The stored value is divided by 60 before formatting. For an integer field,
                    // 150 gives "2" followed by the translated unit, so the remainder is dropped.
                    Bur1MilledTime = string.Format("{0} {1}", b.m_uiMilledTime / 60, minutesString);
                    // The == true comparison yields false for anything other than true, so a null
                    // value, where the field allows one, counts as hidden, unchecked or disabled.
                    Bur1Visibility = b.isVisible == true ? Visibility.Visible : Visibility.Collapsed;
                    IsBur1Checked = b.isSelected == true;
                    IsBur1Enabled = b.isEnabled == true;
                }
                else if (i == 1)
                {
                    bur2Data = b;
                    Bur2Name = b.m_sBurName;

                    Bur2Fitness = string.Format("{0} %", b.m_uiFitness);
                    Bur2MilledTime = string.Format("{0} {1}", b.m_uiMilledTime / 60, minutesString);
                    Bur2Visibility = b.isVisible == true ? Visibility.Visible : Visibility.Collapsed;
                    IsBur2Checked = b.isSelected == true;
                    IsBur2Enabled = b.isEnabled == true;
                }
                else
                {
                    // A third or later entry ends the loop and is never shown.
                    break;
                }

                i++;
            }

            // This control is used as a parent control of a menu. Update of the single buttons does not update the buttons in the menu, so we need to update the menu
            StepMenuAdapter.ReCreateMenu();
        }

        /// <summary>
        /// Undoes RegisterMessages when the control is unloaded; UnregisterMessages is public and
        /// virtual so a subclass can add its own cleanup.
        /// </summary>
        protected void OnUnloaded(object sender, RoutedEventArgs args)
        {
            UnregisterMessages();
        }

        /// <summary>
        /// Sends a response as soon as a bur is clicked, using -1 cast to the button-type enum in
        /// place of a menu button's type, and leaves the rest to PrepareResponse.
        /// </summary>
        protected void OnBurClicked(object sender, RoutedEventArgs args)
        {
            SiCAPIMessageGUINewMillSelectionListResponseLevel3 response = new SiCAPIMessageGUINewMillSelectionListResponseLevel3(PrepareResponse((SiENewMillSelectionListButtonType)(-1)));
            response.Post();
        }

        /// <summary>
        /// Builds the reply for the message identified by selectionListKey. Each bur ID defaults to
        /// -1 and is replaced only when its slot is Visible, the matching data is set and the slot
        /// is checked. For example, with bur #1 visible and checked with ID 7, and bur #2
        /// collapsed, the result is iBurID1 = 7 and iBurID2 = -1.
        /// </summary>
        protected SiSNewMillSelectionListResponse PrepareResponse(SiENewMillSelectionListButtonType eButtonType)
        {
            SiSNewMillSelectionListResponse response = new SiSNewMillSelectionListResponse();
            response.selectionListKey = selectionData.selectionListKey;
            response.eButtonType = eButtonType;
            // Both bur-set fields are always Invalid in this control's responses.
            response.eBurSet1 = SiENewMillBurSet.Invalid;
            response.eBurSet2 = SiENewMillBurSet.Invalid;
            response.iBurID1 = -1;
            response.iBurID2 = -1;

            // Hidden and Collapsed are treated alike: a checked bur that is not Visible still
            // reports -1.
            if (Bur1Visibility == Visibility.Visible)
            {
                response.iBurID1 = (bur1Data != null && IsBur1Checked == true) ? bur1Data.m_iBurID : -1;
            }

            if (Bur2Visibility == Visibility.Visible)
            {
                response.iBurID2 = (bur2Data != null && IsBur2Checked == true) ? bur2Data.m_iBurID : -1;
            }

            return response;
        }

        /// <summary>
        /// Empty hooks for subclasses, paired through the constructor and OnUnloaded.
        /// </summary>
        protected virtual void RegisterMessages()
        {

        }

        public virtual void UnregisterMessages()
        {

        }

        /// <summary>
        /// Ties the step-menu adapter to this control instance so that the menu can read its
        /// selectionData and post responses through it.
        /// </summary>
        protected override SiCommonGUI.Controls.StepMenu.SiCStepMenuAdapter CreateStepMenuAdapter()
        {
            return new StepMenu(this);
        }

        /// <summary>
        /// Adds this control's status item and applies button overrides to the configuration step
        /// menu, and routes menu button presses into PrepareResponse.
        /// </summary>
        private class StepMenu : SiCMillConfigurationStepMenuAdapter
        {
            private SiCMillUsedBursSelectionControl _ctrl;
            public StepMenu(SiCMillUsedBursSelectionControl ctrl)
            {
                _ctrl = ctrl;
            }

            /// <summary>
            /// The status item is added on every call and carries the given action and the current
            /// status text. The button overrides are applied only for Show, and the base
            /// implementation runs last, after the item has been added.
            /// </summary>
            protected override void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
            {
                menu.items.Add(new SiSMenuItem
                {
                    eMsgAction = itemAction,
                    eMenuItemFunction = SiEMenuItemFunction.MillUsedBursStatus,
                    sData = _ctrl.SelectionData.sStatusMessage
                });

                if (itemAction == SiEMessageAction.Show)
                {
                    // Buttons are matched by eButtonType through GetButton, so each message entry
                    // adjusts the internal button of that type.
                    foreach(SiSNewMillSelectionListButton button in _ctrl.selectionData.aSelectionListButtons)
                    {
                        StepMenuInternalButton internalButton = GetButton(button.eButtonType);

                        // A flag without a value leaves that button's current state unchanged, so
                        // only the fields the message supplies are overridden.
                        if (button.isVisible.HasValue)
                            internalButton.IsVisible = button.isVisible.Value;

                        if (button.isEnabled.HasValue)
                            internalButton.IsEnabled = button.isEnabled.Value;
                    }
                }

                base.CreateAndUpdateMenuOverride(menu, itemAction);
            }

            /// <summary>
            /// Called with the pressed menu button's type, so the response carries that type along
            /// with the selected bur IDs.
            /// </summary>
            protected override void SendRespond(SiENewMillSelectionListButtonType buttonType)
            {
                SiCAPIMessageGUINewMillSelectionListResponseLevel3 response = new SiCAPIMessageGUINewMillSelectionListResponseLevel3(_ctrl.PrepareResponse(buttonType));
                response.Post();
            }

            protected override SiCMenuKey CreateMenuKey()
            {
                // The key text joins the nested class name and this adapter instance's hash code,
                // for example "StepMenu#" followed by the number, so each adapter builds its own
                // key under the MillConfiguration target.
                return new SiCMenuKey(SiEMenuTarget.MillConfiguration, SiEMenuTargetKind.Control, GetType().Name + "#" + GetHashCode());
            }
        }
    }
}
