using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using VelleVan.Consts;
using FenraNo;
using FenraNo.CustomControls;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    /// <summary>
    /// Slider item with a typed value box; throttles values sent to the core while dragging and
    /// reports parse errors to WPF validation through IDataErrorInfo.
    /// </summary>
    public class SiCSidePanelItemSliderViewModel : SiCSidePanelItemViewModel
        , IDataErrorInfo
    {
        private SiCSliderViewModel _sliderVM;
        private string _valueText;
        private string _unit;
        private string _valueTextWithoutUnit;
        private bool _doSelectAllText;
        private bool _isTextOnlySlider;
        private bool _forceIconDisplay;
        public static readonly DependencyProperty IsChangedProperty =
           DependencyProperty.Register("IsChanged", typeof(bool), typeof(SiCSidePanelItemSliderViewModel),
                                       new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Attached property that, when set to true on an element, clears the changed highlight of
        /// the view model found in its data context.
        /// </summary>
        public static readonly DependencyProperty ResetHighlightProperty =
            DependencyProperty.RegisterAttached("ResetHighlight", typeof(bool), typeof(SiCSidePanelItemSliderViewModel),
                                        new FrameworkPropertyMetadata(false, OnResetHighlight));
        
        private int _logInputsKeyboard;
        private int _logInputsSlider;


        public bool IsTextOnlySlider
        {
            get { return _isTextOnlySlider; }
            set
            {
                SetField(ref _isTextOnlySlider, value, "IsTextOnlySlider");
                OnPropertyChanged("IsTextOnlySlider");
            }
        }

        public bool ForceIconDisplay
        {
            get { return _forceIconDisplay; }
            set
            {
                SetField(ref _forceIconDisplay, value, "ForceIconDisplay");
                OnPropertyChanged("ForceIconDisplay");
            }
        }


        /// <summary>
        /// Relative jump of more than 10 percent of the range, measured against the value last
        /// known to the adapter, is sent at once while dragging.
        /// </summary>
        private static double MinRelativeChange = 0.1;
        /// <summary>
        /// While dragging, a value is also sent when more than 100 ms passed since the last send;
        /// otherwise the timer sends it after this delay.
        /// </summary>
        private static TimeSpan MinTimeBetweenUpdatesToCore = TimeSpan.FromMilliseconds(100);
        private SiESliderState? _lastSliderState = null;
        private DateTime _timeOfLastSend = DateTime.MinValue;
        /// <summary>
        /// Set while UpdateValueText writes ValueText so that formatting a value does not parse it
        /// back and send it again.
        /// </summary>
        private bool _isInternalValueTextUpdate;
        private DispatcherTimer _sendTimer;
        public bool DoSelectAllText
        {
            get { return _doSelectAllText; }
            set
            {
                _doSelectAllText = value;
                OnPropertyChanged("DoSelectAllText");
            }
        }

        public SiCSliderViewModel SliderVM { get { return _sliderVM; } }

        public string DescriptionWithUnit
        {
            get { return string.Format("{0} ( {1} )", Adapter.Description, Unit); }
        }

        public string ValueText
        {
            get { return _valueText; }
            set
            {
                _valueText = value;
                OnPropertyChanged("ValueText");
                // Text typed by the user is parsed and pushed to the slider immediately; internal
                // updates skip this to avoid a feedback loop.
                if (!_isInternalValueTextUpdate)
                    ParseValueText();
            }
        }

        public string ValueTextWithoutUnit
        {
            get { return _valueTextWithoutUnit; }
            set
            {
                _valueTextWithoutUnit = value;
                OnPropertyChanged("ValueTextWithoutUnit");

                // Only in this control style does the unitless text box drive the value; in other
                // styles it is display only.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.DataEntryControlStyle_ProxiSense)
                {
                    ValueText = _valueTextWithoutUnit;
                }
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
                OnPropertyChanged("DescriptionWithUnit");
            }
        }

        #region dependency properties
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Highlighting wenn der Wert geändert wurde")]
        public bool IsChanged
        {
            get { return (bool)GetValue(IsChangedProperty); }
            set { SetValue(IsChangedProperty, value); }
        }

        [AttachedPropertyBrowsableForChildren()]
        public static bool GetResetHighlight(DependencyObject obj)
        {
            return (bool)obj.GetValue(ResetHighlightProperty);
        }

        public static void SetResetHighlight(DependencyObject obj, bool value)
        {
            obj.SetValue(ResetHighlightProperty, value);
        }

        /// <summary>
        /// The toggle-with-slider item is checked first because its highlight lives on its inner
        /// slider view model.
        /// </summary>
        private static void OnResetHighlight(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var item = GetViewModel(d) as SiCToggleButtonWithSliderViewModel;
                if (item != null)
                    item.SliderVM.IsChanged = false;
                else
                {
                    var i = GetViewModel(d) as SiCSidePanelItemSliderViewModel;
                    if (i != null)
                        i.IsChanged = false;
                }
            }
        }

        /// <summary>
        /// Walks from an element to its DataContext, or from a ContentPresenter to its Content,
        /// until a slider or toggle-with-slider view model is found; null if none.
        /// </summary>
        private static SiCSidePanelItemViewModel GetViewModel(object o)
        {
            SiCSidePanelItemViewModel viewModel = null;
            if (o != null)
            {
                viewModel = o as SiCToggleButtonWithSliderViewModel;
                if (viewModel == null)
                    viewModel = o as SiCSidePanelItemSliderViewModel;
                if (viewModel == null)
                {
                    var c = o as FrameworkElement;
                    if (c != null)
                        viewModel = GetViewModel(c.DataContext);
                }
                if (viewModel == null)
                {
                    var p = o as ContentPresenter;
                    if (p != null)
                        viewModel = GetViewModel(p.Content);
                }
            }
            return viewModel;
        }
        #endregion dependency properties

        public SiCSidePanelItemSliderViewModel(SiIListItemInfoAdapterViewModel adapter) : base(adapter)
        {
            _valueText = string.Empty;
            _sliderVM = new SiCSliderViewModel(adapter.RangeInfo);
            _sliderVM.CurrentValueChanged += _sliderVM_CurrentValueChanged;
            _sliderVM.CurrentSliderStateChanged += _sliderVM_CurrentSliderStateChanged;

            _sendTimer = new DispatcherTimer();
            _sendTimer.Interval = MinTimeBetweenUpdatesToCore;
            _sendTimer.Tick += _sendTimer_Tick;

            UpdateValueText(adapter.RangeInfo);
        }

        void _sliderVM_CurrentValueChanged(object sender, EventArgs e)
        {
            SliderStateOrValueChanged();
        }

        /// <summary>
        /// Start and stop of a drag are each sent once per state change; during dragging sends are
        /// limited by size of change or elapsed time.
        /// </summary>
        private void SliderStateOrValueChanged()
        {
            IsChanged = true;
            switch (_sliderVM.CurrentSliderState)
            {
                case SiESliderState.StartDrag:
                case SiESliderState.StopDrag:
                    // Skips a repeated start or stop so the same boundary state is not sent twice.
                    if (_sliderVM.CurrentSliderState != _lastSliderState)
                    {
                        SendSliderValue();
                        _lastSliderState = _sliderVM.CurrentSliderState;
                    }
                    break;
                case SiESliderState.Dragging:
                    // A zero range yields an infinite or NaN relative difference; only an infinite
                    // one passes the threshold.
                    double range = Adapter.RangeInfo.m_dMaximum - Adapter.RangeInfo.m_dMinimum;
                    double difference = Math.Abs(Adapter.RangeInfo.m_dValue - _sliderVM.CurrentValue);
                    // Example: range 0 to 10, adapter value 4, slider at 5.5 gives 0.15, which
                    // exceeds 0.1 and is sent at once.
                    double relativeDifference = difference / range;
                    TimeSpan timeSinceLastSend = DateTime.Now - _timeOfLastSend;
                    if (relativeDifference > MinRelativeChange || timeSinceLastSend > MinTimeBetweenUpdatesToCore)
                    {
                        SendSliderValue();
                        _lastSliderState = _sliderVM.CurrentSliderState;
                    }
                    else
                    {
                        // Restarting the timer makes the last value of a quick burst of small
                        // moves be sent 100 ms after the final move.
                        _sendTimer.Stop();
                        _sendTimer.Start();
                    }
                    break;
            }
        }


        private void SendSliderValue()
        {
            // Stopping the timer first keeps a pending tick from sending the same value a second
            // time.
            _sendTimer.Stop();
            _timeOfLastSend = DateTime.Now;
            SiSRangeInfo vmRangeInfo = _sliderVM.GetRangeInfo();

            UpdateValueText(vmRangeInfo);
            SendResponse(false, vmRangeInfo);
        }

        void _sendTimer_Tick(object sender, EventArgs e)
        {
            SendSliderValue();
        }

        void _sliderVM_CurrentSliderStateChanged(object sender, EventArgs e)
        {
            // Only a real state change is handled, so setting the same state again does not
            // trigger another send.
            if (_sliderVM.CurrentSliderState != _lastSliderState)
            {
                SliderStateOrValueChanged();
            }
        }

        /// <summary>
        /// Example: value 2.5, precision 2, unit "mm" gives ValueText "2.50 mm", Unit "mm" and
        /// ValueTextWithoutUnit "2.50" in the current UI culture.
        /// </summary>
        private void UpdateValueText(SiSRangeInfo rangeInfo)
        {
            // Select-all is turned off during the update and back on afterwards so the view
            // reselects the new text; on null range info it stays off.
            DoSelectAllText = false;
            if (rangeInfo == null)
            {
                return;
            }
            int precision = 0;
            string formatString = "0";
            if (!rangeInfo.IsPrecisionIgnore())
            {
                precision = rangeInfo.m_iPrecision;
            }
            if (precision > 0)
            {
                formatString = "0." + new string('0', precision);
            }

            string unit = string.Empty;
            if (!string.IsNullOrEmpty(rangeInfo.m_sUnit)
                && !SiSStringTemplates.IsIgnore(rangeInfo.m_sUnit))
            {
                unit = " " + rangeInfo.m_sUnit;
            }
            _isInternalValueTextUpdate = true;
            ValueText = string.Format(CultureInfo.CurrentUICulture, "{0:" + formatString + "}{1}", rangeInfo.m_dValue, unit);
            Unit = unit.Trim();
            ValueTextWithoutUnit = string.Format(CultureInfo.CurrentUICulture, "{0:" + formatString + "}", rangeInfo.m_dValue);
            _isInternalValueTextUpdate = false;
            DoSelectAllText = true;
        }

        /// <summary>
        /// Accepts either '.' or ',' as decimal separator, rounds to the precision and clamps into
        /// the range before applying it.
        /// </summary>
        private void ParseValueText()
        {
            DoSelectAllText = false;
            string toTrim = " ";
            if (!string.IsNullOrWhiteSpace(Adapter.RangeInfo.m_sUnit))
            {
                toTrim += Adapter.RangeInfo.m_sUnit;
            }
            // Trim removes the listed characters from both ends individually, not the unit as a
            // whole word.
            string valueString = ValueText.Trim(toTrim.ToCharArray());
            Regex regEx = new Regex("[.,]");
            valueString = regEx.Replace(valueString, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            double parsedValue;
            if (double.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out parsedValue))
            {
                if (!Adapter.RangeInfo.IsPrecisionIgnore())
                {
                    parsedValue = Math.Round(parsedValue, Adapter.RangeInfo.m_iPrecision, MidpointRounding.AwayFromZero);
                }
                // Example: range 0 to 5 and typed "7,3" becomes 5.
                parsedValue = Math.Min(Adapter.RangeInfo.m_dMaximum, Math.Max(Adapter.RangeInfo.m_dMinimum, parsedValue));
                // Simulates a full start, drag and stop sequence so the typed value goes through
                // the same send path as a slider drag, with the stop sending the final value.
                _sliderVM.CurrentSliderState = SiESliderState.StartDrag;
                _sliderVM.CurrentValue = parsedValue;
                _sliderVM.CurrentSliderState = SiESliderState.Dragging;
                _sliderVM.CurrentSliderState = SiESliderState.StopDrag;
            }
            DoSelectAllText = true;
        }

        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Validation for ValueText: null means valid, a single space marks the box invalid without
        /// showing a message text.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string toTrim = " ";
                if (!string.IsNullOrWhiteSpace(Adapter.RangeInfo.m_sUnit))
                {
                    toTrim += Adapter.RangeInfo.m_sUnit;
                }

                if (ValueText != null)
                {
                    string valueString = ValueText.Trim(toTrim.ToCharArray());
                    double parsedValue;
                    // Parses with the UI culture and without separator normalisation, so it can
                    // disagree with ParseValueText, which uses the current culture.
                    if (double.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentUICulture, out parsedValue))
                    {
                        return null;
                    }
                    else
                    {
                        return " ";
                    }
                }
                return null;
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            if (_sliderVM != null)
            {
                _sliderVM.CurrentValueChanged -= _sliderVM_CurrentValueChanged;
                _sliderVM.CurrentSliderStateChanged -= _sliderVM_CurrentSliderStateChanged;
            }
        }

        public override void Update(SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);
            // Reapplies the adapter range to the slider, then reformats the text from the updated
            // value.
            SliderVM.Update(Adapter.RangeInfo, true);

            UpdateValueText(Adapter.RangeInfo);
        }

        public void TextBoxSliderValuePreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                _logInputsKeyboard++;
                LogToAnalytics();
            }
        }

        public void SliderPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _logInputsSlider++;
            LogToAnalytics();
        }

        /// <summary>
        /// Usage counts are only logged for items whose selection target is DENTALCART_TABS; the
        /// identifier is reduced to its part after the last underscore.
        /// </summary>
        private void LogToAnalytics()
        {
            if (Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.DENTALCART_TABS)
            {
                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics("application", "gui", "tool-panel", new
                {
                    itemIdentifier = Adapter.Identifier.ToString().Substring(Adapter.Identifier.ToString().LastIndexOf('_') + 1),
                    logInputsKeyboard = _logInputsKeyboard,
                    logInputsSlider = _logInputsSlider

                });
            }
        }
    }
}
