/*
 * A view model for one side-panel entry of the menu, fed by incoming SiSSidePanelItemInfo and
 * answering with SiSMessageWFASelectionListData. Update copies the info into bindable check and
 * slider properties while lock flags keep those changes from echoing back. A user change of
 * IsChecked sends a response right away. Slider value or state changes are debounced by a 500 ms
 * timer before one response goes out. Every response carries _lastInfo with the toggle flipped and
 * the current range attached. It goes through SiCSelectionListManager and then raises
 * ResponseSent. Deep-copied origin and current snapshots can be sent again through ResetOrigin and
 * ResetCurrent.
 */
namespace SiCommonGUI.Controls.Bagel
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    using VelleVan.Consts;
    using SiCommonGUI.Controls.SelectionList;
    using SiCommonGUI.Helpers;

    using FenraNo;
    using FenraNo.Base;
    using FenraNo.Commands;

    public sealed class SiCSidePanelBagelItemModel : SiCBagelItemModel
    {
        #region public constants

        /// <summary>
        /// Property names passed to OnPropertyChanged; the override compares against them to decide
        /// whether a change triggers a response.
        /// </summary>
        public const string PropSidePanelItemType = "SidePanelItemType";
        public const string PropHasSlider = "HasSlider";
        public const string PropIsCheckable = "IsCheckable";
        public const string PropIsChecked = "IsChecked";
        public const string PropCurrentSliderState = "CurrentSliderState";
        public const string PropSliderMaximum = "SliderMaximum";
        public const string PropSliderMinimum = "SliderMinimum";
        public const string PropSliderValue = "SliderValue";
        public const string PropSliderUnit = "SliderUnit";
        public const string PropSliderPrecision = "SliderPrecision";

        #endregion public constants

        #region private constants

        /// <summary>
        /// Debounce interval in milliseconds for slider changes.
        /// </summary>
        private const int PropertyChangedTimeoutTime = 500;

        #endregion private constants

        #region public events

        /// <summary>
        /// Raised after every response SendResponse sends, whether it came from a toggle or from
        /// the slider timer.
        /// </summary>
        public event EventHandler ResponseSent;

        #endregion public events

        #region private methods

        /// <summary>
        /// Execute command after checked status changed
        /// </summary>
        /// <param name="changeToggleValue">
        /// <c>True</c> if it checked item triggered.
        /// <c>False</c> if range change triggered.
        /// </param>
        private void SendResponse(bool changeToggleValue)
        {
            // The response is keyed by the target given to the constructor.
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData();
            responseData.selectionListKey = new SiCSelectionListKey(_currentTarget);

            // changedSidePanelItem has to be the same as lastSidePanel-Item!
            responseData.m_SidePanelItemInfo = _lastInfo;

            // Because the info is a class (it is used with as), the response shares the object
            // _lastInfo points to, so the toggle and range written below also stay in _lastInfo.
            if (changeToggleValue)
            {
                // Toggle the toggleValue. Since it is deprecated, but nevertheless still used...
                if (_lastInfo.m_toggleValue.HasValue)
                {
                    // A missing toggle value becomes true; an existing one is inverted, for
                    // example true becomes false.
                    responseData.m_SidePanelItemInfo.m_toggleValue = !_lastInfo.m_toggleValue.Value;
                }
                else
                {
                    responseData.m_SidePanelItemInfo.m_toggleValue = true;
                }
            }

            // Range info is attached only for slider items. The switch maps each slider state to a
            // range manipulation; a state not listed leaves the manipulation at its default.
            if (HasSlider)
            {
                SiSRangeInfo slideInfo = new SiSRangeInfo();
                slideInfo.m_dMaximum = SliderMaximum;
                slideInfo.m_dMinimum = SliderMinimum;
                slideInfo.m_dValue = SliderValue;

                switch (CurrentSliderState)
                {
                    case SiESliderState.Start:
                        {
                            slideInfo.m_eRangeManipulation = SiERangeManipulation.start;
                            break;
                        }
                    case SiESliderState.Change:
                        {
                            slideInfo.m_eRangeManipulation = SiERangeManipulation.change;
                            break;
                        }
                    case SiESliderState.Completed:
                        {
                            slideInfo.m_eRangeManipulation = SiERangeManipulation.end;
                            break;
                        }
                    case SiESliderState.Aborted:
                        {
                            slideInfo.m_eRangeManipulation = SiERangeManipulation.abort;
                            break;
                        }
                }

                slideInfo.m_sUnit = SliderUnit;

                responseData.m_SidePanelItemInfo.m_rangeInfo = slideInfo;
            }

            SiCSelectionListManager.Instance.Send(responseData);
            // Listeners are notified only after the message has been handed to the manager.
            RaiseResponseSent();
        }

        private void RestartPropertyChangedTimeoutTimer()
        {
            // The timer is created lazily on the current thread's dispatcher at Send priority.
            // Later calls stop and start it, so the interval restarts. Example: changes at 0, 200
            // and 400 ms produce a single response at about 900 ms.
            if (_propertyChangedTimeoutTimer == null)
            {
                _propertyChangedTimeoutTimer = new DispatcherTimer(
                                                new TimeSpan(0, 0, 0, 0, PropertyChangedTimeoutTime),
                                                DispatcherPriority.Send,
                                                PropertyChangedTimeoutTimer_Tick,
                                                Dispatcher.CurrentDispatcher);
            }
            else
            {
                _propertyChangedTimeoutTimer.Stop();
            }

            _propertyChangedTimeoutTimer.Start();
        }

        private void StopPropertyChangedTimeoutTimer()
        {
            if (_propertyChangedTimeoutTimer != null)
            {
                // The handler is detached and the field cleared, so the next restart builds a new
                // timer.
                _propertyChangedTimeoutTimer.Stop();
                _propertyChangedTimeoutTimer.Tick -= PropertyChangedTimeoutTimer_Tick;
                _propertyChangedTimeoutTimer = null;
            }
        }

        #endregion private methods

        #region public methods

        public SiCSidePanelBagelItemModel(int shortcutKey, SiESelectionTarget target)
            : base(shortcutKey, false)
        {
            // The target stays fixed for this item and keys every message it sends.
            _currentTarget = target;
        }

        // SaveInfoAsOrigin stores a deep copy of the data
        public void SaveInfoAsOrigin(SiSSidePanelItemInfo origin)
        {
            // The deep copy keeps the snapshot unaffected by later changes to the caller's object.
            _originInfo = SiCDeepCopyHelper.DeepCopy<SiSSidePanelItemInfo>(origin);
        }

        // Call ResetOrigin to set as origin originInfo
        public void ResetOrigin()
        {
            // Does nothing until SaveInfoAsOrigin has stored a snapshot.
            if (_originInfo is SiSSidePanelItemInfo)
            {
                // Snapshots the latest received info as current first, so ResetCurrent can return
                // to it after the origin is sent.
                SaveInfoAsCurrent(_lastInfo);

                SiSMessageWFASelectionListData respondData = new SiSMessageWFASelectionListData();
                respondData.selectionListKey = new SiCSelectionListKey(_currentTarget);
                respondData.m_SidePanelItemInfo = _originInfo as SiSSidePanelItemInfo;
                SiCSelectionListManager.Instance.Send(respondData);

                // Workaround, PCO does not update slider if current item does not change
                SiSRangeInfo range = respondData.m_SidePanelItemInfo.m_rangeInfo;
                // The snapshot is sent a second time with its manipulation flipped between abort
                // and end, then restored. For example, a stored end goes out as end, then as
                // abort, and is saved back as end.
                if (range != null)
                {
                    SiERangeManipulation tempManipulation = range.m_eRangeManipulation;
                    if (tempManipulation == SiERangeManipulation.abort)
                    {
                        range.m_eRangeManipulation = SiERangeManipulation.end;
                    }
                    else
                    {
                        range.m_eRangeManipulation = SiERangeManipulation.abort;
                    }

                    SiCSelectionListManager.Instance.Send(respondData);
                    range.m_eRangeManipulation = tempManipulation;
                }
            }
        }

        // Call ResetCurrent to set as current currentInfo
        public void ResetCurrent()
        {
            // Only SaveInfoAsCurrent fills _currentInfo, and only ResetOrigin calls it, so this is
            // a no-op until ResetOrigin has run.
            if (_currentInfo is SiSSidePanelItemInfo)
            {
                SiSMessageWFASelectionListData respondData = new SiSMessageWFASelectionListData();
                respondData.selectionListKey = new SiCSelectionListKey(_currentTarget);
                respondData.m_SidePanelItemInfo = _currentInfo as SiSSidePanelItemInfo;
                SiCSelectionListManager.Instance.Send(respondData);

                // Workaround, PCO does not update slider if current item does not change
                SiSRangeInfo range = respondData.m_SidePanelItemInfo.m_rangeInfo;
                if (range != null)
                {
                    // Same double send as in ResetOrigin; the stored snapshot keeps its original
                    // manipulation afterwards.
                    SiERangeManipulation tempManipulation = range.m_eRangeManipulation;
                    if (tempManipulation == SiERangeManipulation.abort)
                    {
                        range.m_eRangeManipulation = SiERangeManipulation.end;
                    }
                    else
                    {
                        range.m_eRangeManipulation = SiERangeManipulation.abort;
                    }

                    SiCSelectionListManager.Instance.Send(respondData);
                    range.m_eRangeManipulation = tempManipulation;
                }
            }
        }

        private void SaveInfoAsCurrent(SiSSidePanelItemInfo current)
        {
            _currentInfo = SiCDeepCopyHelper.DeepCopy<SiSSidePanelItemInfo>(current);
        }

        public SiESliderState CurrentSliderState
        {
            get => _currentSliderState;
            // Unlike the other setters, this one raises on every assignment, so setting the same
            // state again still restarts the debounce timer.
            set
            {
                _currentSliderState = value;
                OnPropertyChanged(PropCurrentSliderState);
            }
        }

        public double SliderMaximum
        {
            get => _sliderMaximum;
            // Minimum, maximum, item type, checkability and HasSlider have private setters and
            // change only through Update.
            private set
            {
                if (_sliderMaximum != value)
                {
                    _sliderMaximum = value;
                    OnPropertyChanged(PropSliderMaximum);
                }
            }
        }

        public double SliderMinimum
        {
            get => _sliderMinimum;
            private set
            {
                if (_sliderMinimum != value)
                {
                    _sliderMinimum = value;
                    OnPropertyChanged(PropSliderMinimum);
                }
            }
        }

        public double SliderValue
        {
            get => _sliderValue;
            // A user change here reaches OnPropertyChanged without the lock set and starts or
            // restarts the debounce timer when HasSlider is true.
            set
            {
                if (_sliderValue != value)
                {
                    _sliderValue = value;
                    OnPropertyChanged(PropSliderValue);
                }
            }
        }

        public string SliderUnit
        {
            get => _sliderUnit;
            set
            {
                if (_sliderUnit != value)
                {
                    _sliderUnit = value;
                    OnPropertyChanged(PropSliderUnit);
                }
            }
        }

        public int SliderPrecision
        {
            get => _sliderPrecision;
            set
            {
                if (_sliderPrecision != value)
                {
                    _sliderPrecision = value;
                    OnPropertyChanged(PropSliderPrecision);
                }
            }
        }

        public SiESidePanelItemType SidePanelItemType
        {
            get => _sidePanelItemType;
            private set
            {
                if (_sidePanelItemType != value)
                {
                    _sidePanelItemType = value;
                    OnPropertyChanged(PropSidePanelItemType);
                }
            }
        }

        public bool IsCheckable
        {
            get => _isCheckable;
            private set
            {
                if (_isCheckable != value)
                {
                    _isCheckable = value;
                    OnPropertyChanged(PropIsCheckable);
                }
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged(PropIsChecked);
                }
            }
        }

        public bool HasSlider
        {
            get => _hasSlider;
            private set
            {
                if (_hasSlider != value)
                {
                    _hasSlider = value;
                    OnPropertyChanged(PropHasSlider);
                }
            }
        }

        public override void ExecuteCommand()
        {
            // Checkable items send with the toggle flipped; other items send their current state
            // and, for sliders, their range.
            SendResponse(IsCheckable);
        }

        protected override void Update(SiSItemInfoBase infoBase)
        {
            // The locks make OnPropertyChanged ignore the property changes caused by incoming
            // data, so those changes are not sent back; they are cleared again at the end.
            _lockIsChecked = true;
            _lockSliderValue = true;
            _lockCurrentSliderState = true;

            base.Update(infoBase);

            // Info of any other type only goes through the base update.
            if (infoBase is SiSSidePanelItemInfo)
            {
                SiSSidePanelItemInfo info = infoBase as SiSSidePanelItemInfo;
                _lastInfo = info;

                // The comparison uses the type from the previous update, since SidePanelItemType
                // is assigned only at the end of this block; the new command sends through
                // ExecuteCommand and is enabled with IsEnabled.
                if (SidePanelItemType != info.m_eSidePanelItemType)
                {
                    Command = new SiCRelayCommand((parameter) =>
                    {
                        ExecuteCommand();
                    }, (parameter) =>
                    {
                        return IsEnabled;
                    });
                }

                // A null nullable field means "leave unchanged", so partial updates keep earlier
                // values.
                if (info.m_hasToggle != null)
                {
                    IsCheckable = info.m_hasToggle.Value;
                }

                if (info.m_toggleValue != null)
                {
                    IsChecked = info.m_toggleValue.Value;
                }

                if (info.m_hasSlider != null)
                {
                    HasSlider = info.m_hasSlider.Value;
                }

                if (info.m_rangeInfo != null)
                {
                    // Range data is applied only when the message action is set. The value is
                    // always taken. A NaN maximum or minimum, an ignore-marker unit or an ignore
                    // precision keeps the previous value.
                    if (info.eMsgAction != SiEMessageAction.unset)
                    {
                        SliderValue = info.m_rangeInfo.m_dValue;

                        if (!double.IsNaN(info.m_rangeInfo.m_dMaximum))
                        {
                            SliderMaximum = info.m_rangeInfo.m_dMaximum;
                        }

                        if (!double.IsNaN(info.m_rangeInfo.m_dMinimum))
                        {
                            SliderMinimum = info.m_rangeInfo.m_dMinimum;
                        }

                        if (!SiSStringTemplates.IsIgnore(info.m_rangeInfo.m_sUnit))
                        {
                            SliderUnit = info.m_rangeInfo.m_sUnit;
                        }

                        if (!info.m_rangeInfo.IsPrecisionIgnore())
                        {
                            SliderPrecision = info.m_rangeInfo.m_iPrecision;
                        }
                    }
                }

                SidePanelItemType = info.m_eSidePanelItemType;
            }

            _lockIsChecked = false;
            _lockSliderValue = false;
            _lockCurrentSliderState = false;
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // A user toggle is undone locally under the lock and then sent as a flipped
            // m_toggleValue. Example: IsChecked false, UI sets true, it is reset to false, and the
            // response carries the toggled value; a later Update sets the checked state.
            if ((propertyName == PropIsChecked) && (!_lockIsChecked))
            {
                _lockIsChecked = true;
                IsChecked = !IsChecked;
                ExecuteCommand();
                _lockIsChecked = false;
            }
            else if ((propertyName == PropCurrentSliderState) && (!_lockCurrentSliderState))
            {
                // Slider state and value changes count only for items with a slider, and are sent
                // by the debounce timer rather than at once.
                if (HasSlider)
                {
                    RestartPropertyChangedTimeoutTimer();
                }
            }
            else if ((propertyName == PropSliderValue) && (!_lockSliderValue))
            {
                if (HasSlider)
                {
                    RestartPropertyChangedTimeoutTimer();
                }
            }
        }

        private void PropertyChangedTimeoutTimer_Tick(object sender, EventArgs args)
        {
            // Stopping first makes the timer fire once per burst; the response is sent without a
            // toggle flip.
            StopPropertyChangedTimeoutTimer();
            SendResponse(false);
        }

        public override string ToString()
        {
            return "SiCSidePanelBagelItemModel: SiESidePanelItemType=" + SidePanelItemType.ToString();
        }

        private void RaiseResponseSent()
        {
            // Copying the delegate to a local means an unsubscription between the null check and
            // the call cannot cause a null invocation.
            EventHandler handler = ResponseSent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion public methods

        #region private members

        /// <summary>
        /// Snapshots stay null until SaveInfoAsOrigin or ResetOrigin fills them.
        /// </summary>
        private SiSItemInfoBase _originInfo = null;
        private SiSItemInfoBase _currentInfo = null;
        private SiESidePanelItemType _sidePanelItemType;
        private bool _isCheckable = default(bool);
        private bool _hasSlider = default(bool);
        private bool _isChecked = default(bool);
        private SiESelectionTarget _currentTarget;
        /// <summary>
        /// Latest side-panel info from Update; SendResponse builds every response on it.
        /// </summary>
        private SiSSidePanelItemInfo _lastInfo = null;

        /// <summary>
        /// Set only during Update and inside the IsChecked reaction, to tell data-driven changes
        /// apart from user changes.
        /// </summary>
        private bool _lockIsChecked = false;
        private bool _lockSliderValue = false;
        private bool _lockCurrentSliderState = false;

        private SiESliderState _currentSliderState = default(SiESliderState);
        private double _sliderMaximum = default(double);
        private double _sliderMinimum = default(double);
        private double _sliderValue = default(double);
        private string _sliderUnit = null;
        private int _sliderPrecision = default(int);

        /// <summary>
        /// Null when no slider change is waiting to be sent.
        /// </summary>
        private DispatcherTimer _propertyChangedTimeoutTimer = null;

        #endregion private members
    }
}
