/*
 * Drives one side-panel tool button that can act as a plain button, a toggle or a circular slider.
 * A local SiSSidePanelItemInfo, _messageData, gathers the fields that each incoming item info
 * actually sets. The visual states are computed from it together with the hover and sliding flags.
 * Slide gestures come from the SiCSlideBar created in the constructor; they are posted as level-2
 * selection-list messages and shown as an arc sweep. A short click without a preceding slide flips
 * the toggle and posts that instead, and after a mouse-up certain side-panel targets are also
 * reported to SiCSidePanelManager.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Shapes;

using FenraNo.Arc;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SidePanel;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCIconPresenterButtonSidePanel : SiCIconPresenterButton
    {
        #region underlying data fields
        /// <summary>
        /// True between MouseEnter and MouseLeave; selects the hover visual states.
        /// </summary>
        private bool _mouseOver;

        private SiCSlideBar _slideBar;

        /// <summary>
        /// Set while a slide is starting or continuing, so the mouse-up that ends the drag is not
        /// also taken as a toggle click.
        /// </summary>
        private bool _slideWasActive;

        private FenraNo.Arc.SiCArc _sliderArc;

        private Point _mouseDownPosition = new Point();

        /// <summary>
        /// Merged state of all item infos received so far; fields missing from a new info keep
        /// their previous values here.
        /// </summary>
        private SiSSidePanelItemInfo _messageData = new SiSSidePanelItemInfo();
        #endregion

        #region fields

        protected override string TemplateName
        {
            get { return "SiRIconPresenterTemplateSidePanel"; }
        }

        public SiSSidePanelItemInfo SidePanelInfo
        {
            get { return (SiSSidePanelItemInfo) ItemInfo; }
        }
        #endregion

        #region methods

        public SiSSidePanelItemInfo GetMessageData()
        {
            return _messageData;
        }

        /// <summary>
        /// Applies the presenter's template at once so FindName lookups for the arc, icon and text
        /// parts can succeed.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            IconPresenter.ApplyTemplate();
        }

        /// <summary>
        /// The slide bar gets this control and reports value changes back through
        /// SlideBarValueChanged.
        /// </summary>
        public SiCIconPresenterButtonSidePanel()
        {
            _slideBar = new SiCSlideBar(this);
            _slideBar.SlideBarValueChanged += SlideBarValueChanged;
            MouseEnter += Control_MouseEnter;
            MouseLeave += Control_MouseLeave;
        }

        ~SiCIconPresenterButtonSidePanel()
        {
            _slideBar.SlideBarValueChanged -= SlideBarValueChanged;
            MouseEnter -= Control_MouseEnter;
            MouseLeave -= Control_MouseLeave;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _mouseDownPosition = e.GetPosition(this);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            Point upPosition = e.GetPosition(this);

            // A mouse-up right after sliding only clears the flag. Otherwise it counts as a toggle
            // click when the item supports toggling and the pointer moved less than 3 units on
            // each axis: a press at (10,10) and release at (12,11) toggles, but a release at
            // (14,10) does not.
            if (_slideWasActive)
            {
                _slideWasActive = false;
            }
            else if (_messageData.m_hasToggle.GetValueOrDefault() && System.Math.Abs(upPosition.X - _mouseDownPosition.X) < 3.0 && System.Math.Abs(upPosition.Y - _mouseDownPosition.Y) < 3.0)
            {
                SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
                data.selectionListKey = ListKey;
                data.m_SidePanelItemInfo = _messageData;
                data.m_SidePanelItemInfo.m_toggleValue = !_messageData.m_toggleValue.Value;

                // The range manipulation is marked invalid so the receiver does not treat this
                // toggle message as a slide step.
                if (data.m_SidePanelItemInfo.m_rangeInfo != null)
                {
                    data.m_SidePanelItemInfo.m_rangeInfo.m_eRangeManipulation = SiERangeManipulation.RANGE_MANIPULATION_INVALID;
                }
                new SiCAPIMessageWFASelectionListLevel2(data).Post();
                _messageData.m_toggleValue = data.m_SidePanelItemInfo.m_toggleValue;
            }

            // Runs for every mouse-up, whether or not a toggle happened, and records just the
            // listed side-panel targets as the clicked item.
            switch (ListKey.GetTarget())
            {
                case SiESelectionTarget.WFA_SIDEPANEL_VISUALIZATION:
                case SiESelectionTarget.WFA_SIDEPANEL_VOLUME:
                case SiESelectionTarget.WFA_SIDEPANEL_WORKFLOW:
                case SiESelectionTarget.WFA_SIDEPANEL_EXAM_INFORMATION:
                case SiESelectionTarget.WFA_SIDEPANEL_EXAM_PRESETS:
                case SiESelectionTarget.WFA_SIDEPANEL_MEASURE:
                case SiESelectionTarget.WFA_SIDEPANEL_CAMERA_VIEW:
                case SiESelectionTarget.WFA_SIDEPANEL_VIDEO_CAPTURE:
                    Controls.SidePanel.SiCSidePanelManager.Instance.ClickedTargetItem = ListKey.GetTarget();
                    break;
            }

            _mouseDownPosition = new Point();
            UpdateVisualStates(true);
        }

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
            _mouseOver = true;
            UpdateVisualStates(true);
        }

        private void Control_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouseOver = false;
            UpdateVisualStates(true);
        }

        /// <summary>
        /// Maps the value linearly onto a full 360-degree arc over the slide bar's range. For
        /// example, min 0, max 100 and value 25 give a factor of 3.6 and a sweep of 90 degrees.
        /// Values outside the range give angles outside 0 to 360.
        /// </summary>
        protected void SetSliderValue(double value)
        {
            double convertFactor = 360.0 / (_slideBar.GetMaximum() - _slideBar.GetMinimum());
            double dAngle = (value - _slideBar.GetMinimum()) * convertFactor;

            if (ValidateSliderArc())
            {
                _sliderArc.SweepAngle = dAngle;
            }
        }

        private bool ValidateSliderArc()
        {
            if (_sliderArc != null)
            {
                return true;
            }

            _sliderArc = IconPresenter.Template.FindName("siCArc", IconPresenter) as SiCArc;

            return _sliderArc != null;
        }

        /// <summary>
        /// Looks up the brush "IDI_" + name and the string "IDS_" + name in application resources
        /// and applies them to the template's "icon" rectangle and "IconText" block. A missing
        /// resource leaves that part as it was, and a missing rectangle returns before the text is
        /// set.
        /// </summary>
        protected void setFill(string brushName)
        {
            IconPresenter.ApplyTemplate();
            var rect = IconPresenter.Template.FindName("icon", IconPresenter) as Rectangle;
            if (rect == null)
            {
                return;
            }

            var brush = Application.Current.TryFindResource("IDI_" + brushName) as System.Windows.Media.Brush;
            if (brush != null)
            {
                rect.Fill = brush;
            }

            var textBlock = IconPresenter.Template.FindName("IconText", IconPresenter) as System.Windows.Controls.TextBlock;
            if (textBlock == null)
            {
                return;
            }

            var text = Application.Current.TryFindResource("IDS_" + brushName) as string;
            if (text != null)
            {
                textBlock.Text = text;
            }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            SiSSidePanelItemInfo newItem = newItemInfo as SiSSidePanelItemInfo;
            if (newItem != null)
            {
                // An item type other than SIDE_PANEL_NONE picks its icon and text from resources
                // keyed "SidePanel_" plus the enum name.
                if (newItem.m_eSidePanelItemType != SiESidePanelItemType.SIDE_PANEL_NONE)
                {
                    string name = "SidePanel_" + newItem.m_eSidePanelItemType.ToString();
                    setFill(name);
                }

                // Nullable flags are merged only when present, whereas the sort index, highlight
                // and type below are always overwritten.
                if (newItem.isEnabled.HasValue)
                {
                    _messageData.isEnabled = newItem.isEnabled;
                }
                if (newItem.isSelected.HasValue)
                {
                    _messageData.isSelected = newItem.isSelected;
                }
                if (newItem.isVisible.HasValue)
                {
                    _messageData.isVisible = newItem.isVisible;
                }
                _messageData.m_uiSortIndex = newItem.m_uiSortIndex;
                _messageData.m_bHighlight = newItem.m_bHighlight;
                _messageData.m_eSidePanelItemType = newItem.m_eSidePanelItemType;

                if (newItem.m_hasSlider.HasValue)
                {
                    _messageData.m_hasSlider = newItem.m_hasSlider;
                    _slideBar.IsEnabled = newItem.m_hasSlider.Value;
                }

                if (newItem.m_hasToggle.HasValue)
                {
                    _messageData.m_hasToggle = newItem.m_hasToggle;
                }

                if (newItem.m_toggleValue.HasValue)
                {
                    _messageData.m_toggleValue = newItem.m_toggleValue;
                }

                // An invalid incoming range keeps the previously stored one; the slide bar is then
                // set up and the arc drawn from whichever range is stored, if it is valid.
                if (newItem.m_rangeInfo.IsValid())
                {
                    _messageData.m_rangeInfo = newItem.m_rangeInfo;
                }

                if (_messageData.m_rangeInfo.IsValid())
                {
                    _slideBar.SetupSlideBar(_messageData.m_rangeInfo);
                    SetSliderValue(_messageData.m_rangeInfo.m_dValue);
                }
                UpdateVisualStates(true);
            }
        }

        /// <summary>
        /// Sets four independent visual state groups on the presenter: sliding, hover, toggle and
        /// selection.
        /// </summary>
        protected override void UpdateVisualStates(bool useTransitions)
        {
            base.UpdateVisualStates(useTransitions);
            IconPresenter.ApplyTemplate();

            string state = string.Empty;

            if (_messageData.m_hasSlider.HasValue && _messageData.m_hasSlider.Value)
            {
                // Note mouse-over only has meaning in sliding mode
                if (_mouseOver)
                {
                    state = "SlidingEnabled";
                }
                else
                {
                    state = "SlidingDisabled";
                }

                // An active slide overrides the hover-based sliding state.
                if (_slideBar.IsSlidingActive)
                {
                    state = "SlidingSliding";
                }
            }
            else
            {
                state = "SlidingNotSupported";
            }
            VisualStateManager.GoToState(IconPresenter, state, useTransitions);

            if (_mouseOver)
            {
                VisualStateManager.GoToState(IconPresenter, "mouseenter", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(IconPresenter, "rollout", useTransitions);
            }

            //toggle state
            string toggleState = "ToggleNotSupported";
            // With no toggle flag, or with the flag false, the state is ToggleNotSupported; with
            // the flag true, m_toggleValue decides between On and Off.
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

            // isSelected state
            string isSelectedState = "Unselected";
            if (_messageData.isSelected.HasValue)
            {
                isSelectedState = _messageData.isSelected.Value ? "Selected" : "Unselected";
            }
            VisualStateManager.GoToState(IconPresenter, isSelectedState, useTransitions);
        }

        /// <summary>
        /// Posts the slide bar's new range info under the list key using SidePanelInfo rather than
        /// _messageData, then redraws the arc at the new value and refreshes the visual states.
        /// Start and continue steps mark the gesture so the coming mouse-up is not treated as a
        /// toggle.
        /// </summary>
        private void SlideBarValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            if (e.Info.m_eRangeManipulation == SiERangeManipulation.RANGE_MANIPULATION_START ||
                e.Info.m_eRangeManipulation == SiERangeManipulation.RANGE_MANIPULATION_CONTINUE)
            {
                _slideWasActive = true;
            }

            SiSMessageWFASelectionListData data = new SiSMessageWFASelectionListData();
            data.selectionListKey = ListKey;
            data.m_SidePanelItemInfo = SidePanelInfo;
            data.m_SidePanelItemInfo.m_rangeInfo = e.Info;
            new SiCAPIMessageWFASelectionListLevel2(data).Post();

            SetSliderValue(e.Info.m_dValue);
            UpdateVisualStates(true);
        }

        /// <summary>
        /// Posts nothing itself. It marks the owning SiCSidePanelToolsCtrlModel as having an active
        /// action when the DataContext is an item model whose parent is of that type.
        /// </summary>
        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiCSelectionListItemCtrlModel<SiSSidePanelItemInfo, SiCIconPresenterButtonSidePanel> callingContext = DataContext as SiCSelectionListItemCtrlModel<SiSSidePanelItemInfo, SiCIconPresenterButtonSidePanel>;

            if (callingContext != null)
            {
                SiCSidePanelToolsCtrlModel parent = callingContext.Parent as SiCSidePanelToolsCtrlModel;
                if (parent != null)
                {
                    parent.HasActiveAction = true;
                }
            }
        }

        /// <summary>
        /// Matches only side-panel item infos whose item type equals this button's current one.
        /// </summary>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            SiSSidePanelItemInfo item = info as SiSSidePanelItemInfo;

            return item != null && SidePanelInfo.m_eSidePanelItemType == item.m_eSidePanelItemType;
        }
        #endregion
    }
}
