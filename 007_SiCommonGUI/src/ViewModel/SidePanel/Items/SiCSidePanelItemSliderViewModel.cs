using VelleVan.Consts;
using VelleVan.Interface;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonResources;
using FenraNo;
using FenraNo.CustomControls;
using FenraNo.Primitives;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Slider item: shows the adapter's range value as text with its unit, parses typed text back
    /// into the slider, limits how often drag values are sent to the core, and flags changed values
    /// through IsChanged.
    /// </summary>
    public class SiCSidePanelItemSliderViewModel : SiCSidePanelItemViewModel, System.ComponentModel.IDataErrorInfo
    {
        #region Fields and Properties

        /// <summary>
        /// Minimum gap between sends while dragging. 16 ms allows about 60 sends per second, and
        /// each timer tick sends at most one pending value.
        /// </summary>
        private static readonly TimeSpan MinTimeBetweenUpdatesToCore = TimeSpan.FromMilliseconds(16);

        private SiCSliderViewModel _sliderVM;
        private string _valueText;
        private string _unit;
        private string _valueTextWithoutUnit;
        private bool _doSelectAllText;

        private bool _isTextOnlySlider;
        private bool _forceIconDisplay;

        private int _logInputsKeyboard;
        private int _logInputsSlider;

        /// <summary>
        /// State in which the last send happened, or null before the first send. State-change
        /// events that repeat it are ignored.
        /// </summary>
        SiESliderState? _lastSliderState;
        /// <summary>
        /// True while UpdateValueText writes the text properties. Formatting a value must not parse
        /// it again and feed it back to the slider and the core.
        /// </summary>
        private bool _isInternalValueTextUpdate;

        private DispatcherTimer _sendTimer;
        /// <summary>
        /// Newest value captured while Moving, or null when nothing is waiting to be sent.
        /// </summary>
        private VelleVan.Consts.SiSRangeInfo _dataToSend;
      


        public bool IsTextOnlySlider
        {
            get { return _isTextOnlySlider; }
            set
            {
                SetField(ref _isTextOnlySlider, value, nameof(IsTextOnlySlider));
                OnPropertyChanged(nameof(IsTextOnlySlider));
            }
        }

        public bool ForceIconDisplay
        {
            get { return _forceIconDisplay; }
            set
            {
                SetField(ref _forceIconDisplay, value, nameof(ForceIconDisplay));
                OnPropertyChanged(nameof(ForceIconDisplay));
            }
        }

        public bool DoSelectAllText
        {
            get { return _doSelectAllText; }
            set
            {
                _doSelectAllText = value;
                OnPropertyChanged(nameof(DoSelectAllText));
            }
        }
        
        public SiCSliderViewModel SliderVM
        {
            get
            {
                return _sliderVM;
            }
        }

        
        /// <summary>
        /// For example, description "Gamma" and unit "%" give "Gamma ( % )".
        /// </summary>
        public string DescriptionWithUnit => Adapter.Description + " ( " + Unit + " )";

        public string ValueText
        {
            get
            {
                return _valueText;
            }
            set
            {
                _valueText = value;
                OnPropertyChanged(nameof(ValueText));

                if (!_isInternalValueTextUpdate)
                {
                    ParseValueText();
                }
            }
        }

        public string ValueTextWithoutUnit
        {
            get
            {
                return _valueTextWithoutUnit;
            }
            set
            {
                _valueTextWithoutUnit = value;
                OnPropertyChanged(nameof(ValueTextWithoutUnit));
                
                // In this control style the visible text carries no unit, so ValueText follows the
                // unit-less text. In UpdateValueText this runs after ValueText is set, so the
                // unit-less form is what remains.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.WithoutVisualInfo)
                {
                    ValueText = _valueTextWithoutUnit;
                }
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
                OnPropertyChanged(nameof(Unit));
                OnPropertyChanged(nameof(DescriptionWithUnit));
            }
        }


        #region Highlighting

        /// <summary>
        /// Dependency Property for generic <see cref="IsChanged"/>: 
        /// 
        /// Framework UI Elements can be highlighted using this property 
        /// if the ViewModel of the parent UI Element is a <see cref="SiCToggleButtonWithSliderViewModel"/> or
        /// if the ViewModel of the UI Element containing this information is a <see cref="SiCSidePanelItemSliderViewModel"/> 
        /// </summary>
        public static readonly DependencyProperty IsChangedProperty =
                DependencyProperty.Register("IsChanged", typeof(bool), typeof(SiCSidePanelItemSliderViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Setter and getter for <see cref="IsChangedProperty"/>
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Highlighting wenn der Wert geändert wurde")]
        public bool IsChanged
        {
            get { return (bool) GetValue(IsChangedProperty); }
            set { SetValue(IsChangedProperty, value); }
        }


        #region Generic ResetHighlight property for side panel UI elements

        /// <summary>
        /// Dependency Property for generic <see cref="ResetHighlight"/>: 
        /// Setting this property of a framework UI element to true resets the highlighting of the <see cref="SiCSidePanelItemSliderViewModel.IsChanged"/> property
        /// of the UI elements ViewModel property
        /// 
        /// If the ViewModel property is a <see cref="SiCToggleButtonWithSliderViewModel"/>, this will affect 
        /// <see cref="SiCToggleButtonWithSliderViewModel.SliderVM.IsChanged"/> highlighting
        /// 
        /// If the ViewModel property is a <see cref="SiCSidePanelItemSliderViewModel"/>, this will affect 
        /// <see cref="SiCSidePanelItemSliderViewModel.IsChanged"/> highlighting
        /// </summary>
        public static readonly DependencyProperty ResetHighlightProperty =
               DependencyProperty.RegisterAttached("ResetHighlight", typeof(bool), typeof(SiCSidePanelItemSliderViewModel),
                                                   new FrameworkPropertyMetadata(false, OnResetHighlight));

        /// <summary>
        /// Getter for <see cref="ResetHighlightProperty"/>
        /// </summary>
        [AttachedPropertyBrowsableForChildren]
        public static bool GetResetHighlight(DependencyObject obj)
        {
            return (bool)obj.GetValue(ResetHighlightProperty);
        }

        /// <summary>
        /// Setter for <see cref="ResetHighlightProperty"/>
        /// </summary>
        public static void SetResetHighlight(DependencyObject obj, bool value)
        {
            obj.SetValue(ResetHighlightProperty, value);
        }

        /// <summary>
        /// PropertyChangedEvent for <see cref="ResetHighlight"/>
        /// </summary>
        private static void OnResetHighlight(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only setting true clears the highlight; setting it back to false does nothing. The
            // toggle-with-slider case is tested first so that its inner slider's flag is the one
            // cleared.
            if ((bool)e.NewValue)
            {
                // if ViewModel is a ToggleButtonWithSlider
                SiCToggleButtonWithSliderViewModel viewModel = GetViewModel(d) as SiCToggleButtonWithSliderViewModel;
                if (viewModel != null)
                {
                    viewModel.SliderVM.IsChanged = false;
                }
                else
                {
                    // if ViewModel is a SliderViewModel
                    SiCSidePanelItemSliderViewModel sliderViewModel = GetViewModel(d) as SiCSidePanelItemSliderViewModel;
                    if (sliderViewModel != null)
                    {
                        sliderViewModel.IsChanged = false;
                    }
                }
            }
        }

        /// <summary>
        /// Helper function (recursive) to extract 
        /// ToggleButtonWithSliderViewModel or SiCSidePanelItemSliderViewModel 
        /// from dependency object of the Framework UI element
        /// </summary>
        private static SiCSidePanelItemViewModel GetViewModel(object o)
        {
            // Tries the object itself, then a FrameworkElement's DataContext, then a
            // ContentPresenter's Content, recursing each time. Returns null if none of them leads
            // to one of the two view model types.
            SiCSidePanelItemViewModel viewModel = null;

            if (o != null)
            {
                viewModel = o as SiCToggleButtonWithSliderViewModel;

                if (viewModel == null)
                    viewModel = o as SiCSidePanelItemSliderViewModel;

                if (viewModel == null)
                {
                    if (o is FrameworkElement frameworkElement)
                        viewModel = GetViewModel(frameworkElement.DataContext);
                }

                if (viewModel == null)
                {
                    if (o is ContentPresenter contentPresenter)
                        viewModel = GetViewModel(contentPresenter.Content);
                }
            }

            return viewModel;
        }

        #endregion

        #endregion

        #endregion


        #region Methods

        public SiCSidePanelItemSliderViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
            _lastSliderState = null;
            _valueText = string.Empty;
            _sliderVM = new SiCSliderViewModel(adapter.RangeInfo);
            _sliderVM.CurrentValueChanged += _sliderVM_CurrentValueChanged;
            _sliderVM.CurrentSliderStateChanged += _sliderVM_CurrentSliderStateChanged;
            _dataToSend = null;
            // A DispatcherTimer ticks on the dispatcher of the thread that created this item.
            _sendTimer = new DispatcherTimer();
            _sendTimer.Interval = MinTimeBetweenUpdatesToCore;
            _sendTimer.Tick += _sendTimer_Tick;

            // Shows the initial value without sending it to the core.
            UpdateValueText(adapter.RangeInfo);
        }

        private void _sliderVM_CurrentValueChanged(object sender, EventArgs e)
        {
            SliderStateOrValueChanged();
        }

        private void SliderStateOrValueChanged()
        {
            // Every value or state change marks the item. ResetHighlight clears the mark.
            IsChanged = true; // a new value has been received => mark item as changed

            // States other than these three are ignored.
            switch (_sliderVM.CurrentSliderState)
            {
                case SiESliderState.MoveBegin:
                    StartDataSendProcess();
                    break;

                case SiESliderState.Moving:
                    CaptureSendData();
                    break;

                case SiESliderState.Ended:
                    StopDataSendProcess();
                    break;
            }
        }

        private void StartDataSendProcess()
        {
            // On the first MoveBegin, sends the start value at once and starts the timer. Further
            // changes in the same state neither resend nor restart it.
            if (_sliderVM.CurrentSliderState != _lastSliderState)
            {
                SendSliderValue(_sliderVM.GetRangeInfo());
                _lastSliderState = _sliderVM.CurrentSliderState;
                _sendTimer.Start();
            }
        }

        private void CaptureSendData()
        {
            // Moving only records the newest value. Values overwritten before the next tick are
            // never sent.
            _dataToSend = _sliderVM.GetRangeInfo();
        }

        private void StopDataSendProcess()
        {
            // The timer stops first so that no tick sends an older value after the final one. A
            // still-pending drag value goes out first, without updating the text, and then the
            // current value, so the core always ends on the final position.
            _sendTimer.Stop();

            if (_dataToSend != null)
            {
                SendResponse(false, _dataToSend, null);
                _dataToSend = null;
            }

            SendSliderValue(_sliderVM.GetRangeInfo());
            _lastSliderState = _sliderVM.CurrentSliderState;
        }

        /// <summary>
        /// The text is refreshed from the value actually sent.
        /// </summary>
        private void SendSliderValue(VelleVan.Consts.SiSRangeInfo newRangeInfo)
        {
            UpdateValueText(newRangeInfo);
            SendResponse(false, newRangeInfo);
        }

        private void _sendTimer_Tick(object sender, EventArgs e)
        {
            // Nothing pending means the slider has not moved since the last send, so nothing goes
            // out.
            if (_dataToSend != null)
            {
                SendSliderValue(_dataToSend);
                _lastSliderState = _sliderVM.CurrentSliderState;
                _dataToSend = null;
            }
        }

        private void _sliderVM_CurrentSliderStateChanged(object sender, EventArgs e)
        {
            // Events that repeat the last sent state are dropped.
            if (_sliderVM.CurrentSliderState != _lastSliderState)
            {
                SliderStateOrValueChanged();
            }
        }

        private void UpdateValueText(SiSRangeInfo rangeInfo)
        {
            // Goes false and then true, so the bound text box sees a fresh true after each update.
            // A null range returns early and leaves it false.
            DoSelectAllText = false;

            if (rangeInfo == null)
                return;

            int iPrecision = 0;
            string precision = "0";

            if (!rangeInfo.IsPrecisionIgnore())
            {
                iPrecision = rangeInfo.m_iPrecision;
            }

            // Precision 2 gives "0.00", so 3.14159 with unit "mm" shows "3.14 mm". Precision 0 or
            // an ignored precision shows whole numbers.
            if (iPrecision > 0)
            {
                precision = "0." + new string('0', iPrecision);
            }

            string unit = string.Empty;
            // The unit is left out when it is empty or an ignore template.
            if (!string.IsNullOrEmpty(rangeInfo.m_sUnit) && !SiSStringTemplates.IsIgnore(rangeInfo.m_sUnit))
            {
                unit = " " + rangeInfo.m_sUnit;
            }

            _isInternalValueTextUpdate = true;
            ValueText = string.Format(CultureInfo.CurrentUICulture, "{0:" + precision + "}{1}", rangeInfo.m_dValue, unit);
            Unit = unit.Trim();
            ValueTextWithoutUnit = string.Format(CultureInfo.CurrentUICulture, "{0:" + precision + "}", rangeInfo.m_dValue);
            _isInternalValueTextUpdate = false;

            DoSelectAllText = true;
        }

        private void ParseValueText()
        {
            DoSelectAllText = false;

            // Trim removes any of these characters from both ends, not the unit as a whole. With
            // unit "mm", "12.5 mm" becomes "12.5".
            string unit = " ";
            if (!string.IsNullOrWhiteSpace(Adapter.RangeInfo.m_sUnit))
                unit += Adapter.RangeInfo.m_sUnit;

            string newValue = ValueText.Trim(unit.ToCharArray());

            // accepts also , for decimal separator in addition to current culture decimal separator
            Regex regex = new Regex(@"[.,]");
            // For example, where the separator is ",", "1.5" becomes "1,5" before parsing.
            newValue = regex.Replace(newValue, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // Text that does not parse changes nothing, so the slider and the core keep the
            // previous value.
            if (double.TryParse(newValue, NumberStyles.Number, CultureInfo.CurrentCulture, out double doubleVal))
            {
                if (!Adapter.RangeInfo.IsPrecisionIgnore())
                {
                    // With precision 1, 2.25 becomes 2.3 here; rounding to even would give 2.2.
                    doubleVal = Math.Round(doubleVal, Adapter.RangeInfo.m_iPrecision, MidpointRounding.AwayFromZero);
                }

                // Clamps to the range. With range 0 to 100, 150 becomes 100 and -5 becomes 0.
                doubleVal = Math.Min(Adapter.RangeInfo.m_dMaximum, Math.Max(Adapter.RangeInfo.m_dMinimum, doubleVal));
                // Simulate slider currentstate effects
                _sliderVM.CurrentSliderState = SiESliderState.MoveBegin;
                // The value is set while in MoveBegin, and then Moving and Ended follow. The typed
                // value thus takes the drag's send path, and Ended sends it as the final value.
                _sliderVM.CurrentValue = doubleVal;
                _sliderVM.CurrentSliderState = SiESliderState.Moving;
                _sliderVM.CurrentSliderState = SiESliderState.Ended;
            }

            DoSelectAllText = true;
        }


        #region IDataErrorInfo

        public string Error
        {
            // not used
            get { return string.Empty; }
        }

        /// <summary>
        /// The column name is ignored, so every bound property gets the same check. A non-empty " "
        /// marks the binding invalid and null marks it valid. Only parsing is checked; range is
        /// enforced later by clamping.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string unit = " ";
                if (!string.IsNullOrWhiteSpace(Adapter.RangeInfo.m_sUnit))
                    unit += Adapter.RangeInfo.m_sUnit;

                string value = ValueText;

                // Null text counts as valid.
                if (value != null)
                {
                    value = value.Trim(unit.ToCharArray());

                    double doubleVal;

                    if (double.TryParse(value, NumberStyles.Number, CultureInfo.CurrentUICulture, out doubleVal))
                        return null;
                    else
                        return " ";
                }
                return null;
            }
        }

        #endregion 

        public override void Cleanup()
        {
            base.Cleanup();

            // Detaches from the slider only. The adapter's handler is detached by the base
            // Cleanup.
            if (_sliderVM != null)
            {
                _sliderVM.CurrentValueChanged -= _sliderVM_CurrentValueChanged;
                _sliderVM.CurrentSliderStateChanged -= _sliderVM_CurrentSliderStateChanged;
            }
        }

        public override void Update(VelleVan.Consts.SiSListItemInfoBase updateInfo)
        {
            // The base updates the adapter first, so Adapter.RangeInfo already holds the new range
            // when the slider and text read it.
            base.Update(updateInfo);
            SliderVM.Update(Adapter.RangeInfo, true);
            UpdateValueText(Adapter.RangeInfo);
        }

        public void TextBoxSliderValuePreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return counts as keyboard input for logging.
            if (e.Key == Key.Return)
            {
                // The counters add up over the item's lifetime and are not reset here.
                _logInputsKeyboard++;
                LogToAnalytics();
            }
        }

        public void SliderPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _logInputsSlider++;
            LogToAnalytics();
        }

        private void LogToAnalytics()
        {
            // Only tool-panel items are logged. Tool is the identifier after its last '_', so
            // "Tool_Contrast" gives "Contrast"; with no '_', it is the whole identifier.
            if (Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.ToolPanel)
            {
                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics(
                    "application",
                    "gui",
                    "tool-panel",
                    new
                    {
                        Tool = Adapter.Identifier.ToString().Substring(Adapter.Identifier.ToString().LastIndexOf('_') + 1),
                        KeyboardInputs = _logInputsKeyboard,
                        SliderInputs = _logInputsSlider,
                        Value = Convert.ToDouble(ValueTextWithoutUnit)
                    });
            }
        }
        #endregion
    }


}
