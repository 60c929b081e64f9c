/*
 * Drives one side-panel button that can show an icon with a caption, a circular value arc with
 * formatted value text, and an on/off toggle. OnItemInfoChanged picks the template once, paints
 * the icon, merges each incoming item info into _messageData and configures the slide bar from the
 * stored range. _messageData then feeds both the visual states and the replies sent back through
 * SendResponse. Slide bar changes send the new range and redraw the arc, while icon clicks send
 * the flipped toggle value unless a slide has happened since the last left button release. Hover
 * and slide bar handlers are attached on Loaded and detached on Unloaded.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SidePanel.Manager;
using FenraNo.Arc;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SidePanel.Controls
{
    public class SiCIconPresenterButtonSidePanel : SiCIconPresenterButton
    {
        /// <summary>
        /// Direct cast of the base item info: it yields null while no item is set and throws
        /// InvalidCastException if the item is another info type.
        /// </summary>
        public VelleVan.Consts.SiSSidePanelItemInfo SidePanelInfo
        {
            get { return (VelleVan.Consts.SiSSidePanelItemInfo)ItemInfo; }
        }

        private Point _mouseDownPosition = new Point();

        private bool _mouseOver;
        /// <summary>
        /// Decimal places for the value text, where a negative value means default number
        /// formatting. It starts at 0, so values show with no decimals until a range supplies
        /// another precision.
        /// </summary>
        private int _precision;
        /// <summary>
        /// Unit shown on a second line under the value; empty means a one-line display. It keeps
        /// its value until a range supplies one that is not an ignore marker.
        /// </summary>
        private string _unit = string.Empty;
        private SiCSlideBar _slideBar;
        /// <summary>
        /// Set when the slide bar reports an INCREASE or DECREASE step and cleared on left button
        /// release; while it is set, icon clicks send nothing.
        /// </summary>
        private bool _slideWasActive;

        // to store the content of the message for the response
        private SiSSidePanelItemInfo _messageData = new SiSSidePanelItemInfo();

        /// <summary>
        /// Null until the first side panel item info arrives, then fixed for the life of the
        /// control even if later infos would choose differently.
        /// </summary>
        private string _templateName;

        /// <summary>
        /// Returns null before the first item info; OnItemInfoChanged sets the backing field and
        /// then calls LoadTemplate.
        /// </summary>
        protected override string TemplateName
        {
            get {
                return _templateName;
            }
        }

        /// <summary>
        ///     Returns message data containing updated values for toggled control
        /// </summary>
        /// <returns> Updated message data </returns>
        public SiSSidePanelItemInfo GetMessageData()
        {
            // Returns the live merged object, not a copy, so callers share later changes made by
            // this control.
            return _messageData;
        }

        /// <summary>
        /// <see cref="SiCSelectionListItem{T}.OnApplyTemplate"/>
        /// </summary>
        public override void OnApplyTemplate() 
        {
            // Call base class version.
            base.OnApplyTemplate();

            // Update every time because of correct class inheritance problem
            IconPresenter.ApplyTemplate();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SiCIconPresenterButtonSidePanel() : base()
        {
            // The slide bar helper exists from construction, so OnItemInfoChanged can configure it
            // before the control is loaded.
            _slideBar = new SiCSlideBar();

            // Subscriptions are made on Loaded and undone on Unloaded as a matched pair, so a
            // control loaded again after an unload ends up with one handler each, not two.
            Loaded += (sender, args) =>
            {
                _slideBar.Load(this);
                _slideBar.SlideBarValueChanged += SlideBarValueChanged;
                MouseEnter += Control_MouseEnter;
                MouseLeave += Control_MouseLeave;
            };

            Unloaded += (sender, args) =>
            {
                _slideBar.Unload();
                _slideBar.SlideBarValueChanged -= SlideBarValueChanged;
                MouseEnter -= Control_MouseEnter;
                MouseLeave -= Control_MouseLeave;
            };
        }

        /// <summary>
        ///     Called before left button pressed event is raised in base class
        /// </summary>
        /// <param name="e"> Mouse button event arguments </param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _mouseDownPosition = e.GetPosition(this);
        }

        /// <summary>
        ///     Called before left button up event is raised in base class
        /// </summary>
        /// <param name="e"> Mouse button event arguments </param>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            // Cleared only after the base release handler has run, so anything the base does
            // during this release still sees the flag set.
            if (_slideWasActive)
            {
                _slideWasActive = false;
            }

            // For the listed display and media targets, the released button is recorded as the
            // clicked target on the shared side panel manager; every other target leaves the
            // manager untouched.
            switch (ListKey.GetTarget())
            {
                case SiESelectionTarget.SidePanel_ButtonDisplayBrightness:
                case SiESelectionTarget.SidePanel_ButtonDisplayClockTemperature:
                case SiESelectionTarget.SidePanel_ButtonDisplayColorTemperature:
                case SiESelectionTarget.SidePanel_ButtonDisplayContrast:                 
                case SiESelectionTarget.SidePanel_ButtonDisplayPictureFormat:
                case SiESelectionTarget.SidePanel_ButtonDisplayResolution:
                case SiESelectionTarget.SidePanel_ButtonDisplaySharpness:
                case SiESelectionTarget.SidePanel_ButtonDisplayUniformity:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsBassStatus:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsDynamicVolumeCompression:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsEntertainmentEnhancement:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsMute:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsTrebleStatus:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsVolume:
                case SiESelectionTarget.SidePanel_ButtonMediaControlsBalanceStatus:
                case SiESelectionTarget.SidePanel_ButtonVideoModeVolume:
                    SiCSidePanelManager.Instance.ClickedTargetItem = ListKey.GetTarget();
                    break;
            }
            
            // Refreshing the states after the release lets the sliding state drop back once the
            // slide has ended.
            _mouseDownPosition = new Point();
            UpdateVisualStates(true);
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover feeds two state groups: SlidingEnabled versus SlidingDisabled, and MouseOver
            // versus Normal.
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }

        private Viewbox _view;

        /// <summary>
        /// Looks up the "view" Viewbox in the icon presenter template and caches it; it returns
        /// false until the template holds that element, and after a hit it never looks again.
        /// </summary>
        private bool ValidateViewboxValue()
        {
            if (_view != null)
                return true;

            _view = IconPresenter.Template.FindName("view", IconPresenter) as Viewbox;

            return _view != null;
        }

        /// <summary>
        /// Maps the range value onto a full circle, where the whole min..max span is 360 degrees:
        /// with a range of 0..180 each unit is 2 degrees and a value of 45 sweeps 90 degrees, while
        /// a value at the minimum sweeps 0.
        /// </summary>
        protected void SetSliderValue(VelleVan.Consts.SiSRangeInfo info)
        {
            double dOneUnitInDeg = 360 / (_slideBar.GetMaximum() - _slideBar.GetMinimum());
            double arcValue = (info.m_dValue - _slideBar.GetMinimum()) * dOneUnitInDeg;
            if (ValidateSliderArc())
            {
                _sliderArc.SweepAngle = arcValue;
            }

            // Precision and unit change only when the range carries a real value, so an ignore
            // marker keeps the ones from earlier updates.
            if (info.IsPrecisionIgnore() == false)
            {
                _precision = info.m_iPrecision;
            }

            if (SiSStringTemplates.IsIgnore(info.m_sUnit) == false)
            {
                _unit = info.m_sUnit;
            }

            if (ValidateSliderValue())
            {
                // With a unit the text has two lines, value then unit, and the viewbox may grow to
                // 55 high; without one it is a single line capped at 30. For example, precision 2,
                // unit "dB" and value 7.5 give "7.50" over "dB".
                if (_unit != string.Empty)
                {
                    if (_precision > -1)
                    {
                        _sliderValue.Text = string.Format("{0:F" + _precision + "}\n" + _unit, info.m_dValue);
                    }
                    else
                    {
                        // A negative precision falls back to the value's default string form.
                        _sliderValue.Text = string.Format("{0}\n" + _unit, info.m_dValue);
                    }
                    if (ValidateViewboxValue())
                    {
                        _view.MaxHeight = 55;
                    }
                }
                else
                {
                    if (_precision > -1)
                    {
                        _sliderValue.Text = string.Format("{0:F" + _precision + "}", info.m_dValue);
                    }
                    else
                    {
                        _sliderValue.Text = string.Format("{0}", info.m_dValue);
                    }
                    if (ValidateViewboxValue())
                    {
                        _view.MaxHeight = 30;
                    }
                }
            }
        }

        private TextBlock _sliderValue;

        /// <summary>
        /// Same lazy, cached lookup as the viewbox, for the "ValueText" block.
        /// </summary>
        private bool ValidateSliderValue()
        {
            if (_sliderValue != null)
                return true;

            _sliderValue = IconPresenter.Template.FindName("ValueText", IconPresenter) as TextBlock;

            return _sliderValue != null;
        }

        private SiCArc _sliderArc;

        /// <summary>
        /// Same lazy, cached lookup, for the "siCArc" arc that shows the sweep.
        /// </summary>
        private bool ValidateSliderArc()
        {
            if (_sliderArc != null)
                return true;

            _sliderArc = IconPresenter.Template.FindName("siCArc", IconPresenter) as SiCArc;

            return _sliderArc != null;
        }

        /// <summary>
        /// Fills the "icon" rectangle with the brush resource "IDI_" plus the name and sets
        /// "IconText" to the translation of "IDS_" plus the name, using the bare name when the
        /// translation is null. A missing brush keeps the old fill, and a missing rectangle returns
        /// before the text is set.
        /// </summary>
        protected void setFill(string brushName, int id = -1)
        {
            // Applying the template first makes the named parts findable even before the control
            // has rendered.
            IconPresenter.ApplyTemplate();
            var i = IconPresenter.Template.FindName("icon", IconPresenter) as Rectangle;
            if (i == null)
                return;
            var stylebrush = Application.Current.TryFindResource("IDI_" + brushName) as Brush;
            if (stylebrush != null)
                i.Fill = stylebrush;
            var c = IconPresenter.Template.FindName("IconText", IconPresenter) as TextBlock;
            if (c == null)
                return;

            var sname = SiCLanguageManager.TranslateString("IDS_" + brushName);
            c.Text = sname ?? brushName ;
        }

        /// <summary>
        /// Only side panel item infos are processed here; the automation id at the end is set for
        /// any info, including null.
        /// </summary>
        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            var info = newItemInfo as SiSSidePanelItemInfo;
            if (info != null)
            {
                // The template comes from the first info only: no toggle and no slider gives the
                // tool-aid button template, and anything else gives the icon presenter template.
                // Both flags must have values on that first info, because .Value is read directly.
                if (_templateName == null)
                {
                    if (info.m_hasToggle.Value == false && info.m_hasSlider.Value == false)
                    {
                        _templateName = "SiRSidePanelToolAidButton";
                    }
                    else
                    {
                        _templateName = "SiRIconPresenterTemplateSidePanel";
                    }
                    LoadTemplate();
                }

                // For item type X the icon brush key becomes "IDI_SidePanel_X" and the caption key
                // "IDS_SidePanel_X".
                if (info.m_eSidePanelItemType != SiESidePanelItemType.UNKNOWN)
                {
                    string brushName = "SidePanel_" + info.m_eSidePanelItemType;
                    setFill(brushName, info.m_iID);
                }

                // Nullable fields merge only when they carry a value, so an update that leaves one
                // unset keeps the earlier state. The ID merges unless it is -1, while sort index,
                // highlight and item type are always overwritten.
                if (info.isEnabled.HasValue)
                {
                    _messageData.isEnabled = info.isEnabled;
                }

                if (info.isSelected.HasValue)
                {
                    _messageData.isSelected = info.isSelected;
                }

                if (info.isVisible.HasValue)
                {
                    _messageData.isVisible = info.isVisible;
                }

                if (info.m_iID != -1)
                {
                    _messageData.m_iID = info.m_iID;
                }

                _messageData.m_uiSortIndex = info.m_uiSortIndex;
                _messageData.m_bHighlight = info.m_bHighlight;
                _messageData.m_eSidePanelItemType = info.m_eSidePanelItemType;

                if (info.m_hasSlider.HasValue)
                {
                    _messageData.m_hasSlider = info.m_hasSlider;
                    // The slide bar is enabled only for items with a slider, and dragging by
                    // distance is prohibited for items without a toggle.
                    _slideBar.IsEnabled = info.m_hasSlider.Value;
                }

                if (info.m_hasToggle.HasValue)
                {
                    _messageData.m_hasToggle = info.m_hasToggle;
                    _slideBar.IsDragDistanceProhibited = !info.m_hasToggle.Value;
                }

                if (info.m_toggleValue.HasValue)
                {
                    _messageData.m_toggleValue = info.m_toggleValue;
                }


                // A valid range replaces the stored one. The stored range is then applied even
                // when this update had none, so every update resets the slide bar and redraws the
                // value.
                if (info.m_rangeInfo.IsValid())
                {
                    _messageData.m_rangeInfo = info.m_rangeInfo;
                }

                if (_messageData.m_rangeInfo.IsValid())
                {
                    _slideBar.SetupSlideBar(_messageData.m_rangeInfo);
                    SetSliderValue(_messageData.m_rangeInfo);
                }

                // The shortcut key is assigned only from the initial message.
                if (info.eMsgAction == SiEMessageAction.INITIAL)
                {
                    ShortcutKey = info.m_eSidePanelItemType;
                }

                UpdateVisualStates(true);
            }

            // The automation id is the class name followed by the stored item type.
            AutomationProperties.SetAutomationId(this, GetType().Name + _messageData.m_eSidePanelItemType);
        }

        /// <summary>
        /// Sets four state groups on the icon presenter in turn: sliding, enabled and hover,
        /// toggle, and selection.
        /// </summary>
        protected override void UpdateVisualStates(bool useTransitions)
        {
            base.UpdateVisualStates(useTransitions);

            //Update every time because of correct class inheritance problem
            IconPresenter.ApplyTemplate();

            string actionState;

            if (_messageData.m_hasSlider.HasValue && _messageData.m_hasSlider.Value)
            {
                if (_mouseOver)
                {
                    actionState = "SlidingEnabled";
                }
                else
                {
                    actionState = "SlidingDisabled";
                }

                // An active slide overrides the hover-based sliding state.
                if (_slideBar.IsSlidingActive)
                {
                    actionState = "SlidingSliding";
                }
            }
            else
            {
                actionState = "SlidingNotSupported";
            }

            VisualStateManager.GoToState(IconPresenter, actionState, useTransitions);

            if (!IsEnabled)
            {
                // Disabled always uses transitions, whatever the argument says.
                VisualStateManager.GoToState(IconPresenter, "Disabled", true);
            }
            else
            {
                if (_mouseOver)
                {
                    VisualStateManager.GoToState(IconPresenter, "MouseOver", useTransitions);
                }
                else
                {
                    VisualStateManager.GoToState(IconPresenter, "Normal", useTransitions);
                }
            }

            string toggleState = "ToggleNotSupported";

            // When the toggle is supported, m_toggleValue must have a value, since it is read with
            // .Value.
            if (_messageData.m_hasToggle.HasValue)
            {
                if (_messageData.m_hasToggle.Value)
                {
                    toggleState = _messageData.m_toggleValue.Value ? "ToggleOn" : "ToggleOff";
                }
                else
                {
                    toggleState = "ToggleNotSupported";
                }
            }

            VisualStateManager.GoToState(IconPresenter, toggleState, useTransitions);

            // No selection value means Unselected.
            string selectedState = "Unselected";

            if (_messageData.isSelected.HasValue)
            {
                selectedState = _messageData.isSelected.Value
                    ? "Selected"
                    : "Unselected";
            }

            VisualStateManager.GoToState(IconPresenter, selectedState, useTransitions);
        }

        private void SlideBarValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            // Only increase and decrease steps mark a slide; other manipulations still send a
            // response but don't block the next click.
            if (e.Info.m_eRangeManipulation == SiERangeManipulation.DECREASE ||
                e.Info.m_eRangeManipulation == SiERangeManipulation.INCREASE)
            {
                _slideWasActive = true;
            }

            SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();
            message.selectionListKey = ListKey;
            // The item info itself is sent rather than _messageData, and its range is overwritten
            // with the slide bar's, so the current item info keeps the new range afterwards.
            message.m_SidePanelItemInfo = SidePanelInfo;
            message.m_SidePanelItemInfo.m_rangeInfo = e.Info;
            SendResponse(message);

            SetSliderValue(e.Info);
            UpdateVisualStates(true);
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            // Swallows the click that ends a slide, so finishing a drag does not also flip the
            // toggle.
            if (_slideWasActive)
            {
                return;
            }

            SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData();
            message.selectionListKey = ListKey;
            // The message shares the _messageData object, so flipping the toggle and marking the
            // range NOT_AVAILIABLE change _messageData directly, and the final assignment writes
            // back the value already there. m_toggleValue must have a value here.
            message.m_SidePanelItemInfo = _messageData;
            message.m_SidePanelItemInfo.m_toggleValue = !_messageData.m_toggleValue.Value;

            if (message.m_SidePanelItemInfo.m_rangeInfo != null)
            {
                message.m_SidePanelItemInfo.m_rangeInfo.m_eRangeManipulation = SiERangeManipulation.NOT_AVAILIABLE;
            }
            SendResponse(message);

            _messageData.m_toggleValue = message.m_SidePanelItemInfo.m_toggleValue;
        }

        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            var toolAidInfo = info as SiSSidePanelItemInfo;
            // Two items match when their side panel item types are equal, regardless of ID or
            // values.
            return toolAidInfo != null && SidePanelInfo.m_eSidePanelItemType == toolAidInfo.m_eSidePanelItemType;
        }

        protected override object GetAutomationIdentification()
        {
            // Reports the item type, or null when no item is set.
            if (SidePanelInfo != null)
            {
                return SidePanelInfo.m_eSidePanelItemType;
            }

            return null;
        }
    }
}
