/*
 * Keeps the slider's value text and the core in step. Slider state changes arrive in
 * SliderStateOrValueChanged, which sends once on drag start and once on drag stop. While dragging
 * it sends only when the value has moved far enough or enough time has passed, and otherwise
 * restarts _sendTimer. SendSliderValue reformats ValueText from the slider view model's range info
 * and sends a non-click response. Text typed into ValueText is parsed, rounded, clamped and
 * replayed on the slider view model as a StartDrag, Dragging, StopDrag sequence, as a drag would
 * produce. _isInternalValueTextUpdate stops formatted text from being parsed again, and the
 * indexer supplies the IDataErrorInfo check for the text.
 */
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
using SiESliderState = FenraNo.SiESliderState; // FenraNo.CustomControls has an enum of this name too
using SiCommonGUI.Diagnostics;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public partial class SiCSidePanelItemSliderViewModel : SiCSidePanelItemViewModel
        , IDataErrorInfo
    {


        /// <summary>
        /// Fraction of the range (0.1 means 10 percent) the dragged value must differ from the
        /// adapter's current value before it is sent at once, without waiting for the time check.
        /// </summary>
        private static double MinRelativeChange = 0.1;
        /// <summary>
        /// Starts at MinValue, so in practice the first Dragging update always passes the
        /// elapsed-time check and is sent.
        /// </summary>
        private DateTime _timeOfLastSend = DateTime.MinValue;

        /// <summary>
        /// Produces, for example, "Zoom ( % )" from description "Zoom" and Unit "%"; Unit is set by
        /// UpdateValueText.
        /// </summary>
        public string DescriptionWithUnit
        {
            get { return string.Format("{0} ( {1} )", Adapter.Description, Unit); }
        }

        public string ValueText
        {
            get { return _valueText; }
            // Every set raises the change notification, but only text that did not come from
            // UpdateValueText is parsed; without the flag, formatting the value would parse it
            // again and replay the drag states.
            set
            {
                _valueText = value;
                OnPropertyChanged("ValueText");
                if (!_isInternalValueTextUpdate)
                    ParseValueText();
            }
        }
        #region dependency properties

        /// <summary>
        /// Resolves a slider-bearing item from an object: the item itself, else a
        /// FrameworkElement's DataContext resolved recursively, else a ContentPresenter's Content;
        /// it returns null when nothing matches. Because ContentPresenter is a FrameworkElement,
        /// the Content branch runs only when the DataContext gives no result.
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

        private void SliderStateOrValueChanged()
        {
            IsChanged = true;
            switch (_sliderVM.CurrentSliderState)
            {
                case SiESliderState.StartDrag:
                case SiESliderState.StopDrag:
                    // Start and stop are sent once per transition; a repeated StartDrag or
                    // StopDrag with no state change in between sends nothing.
                    if (_sliderVM.CurrentSliderState != _lastSliderState)
                    {
                        SendSliderValue();
                        _lastSliderState = _sliderVM.CurrentSliderState;
                    }
                    break;
                case SiESliderState.Dragging:
                    // Example: range 0 to 100 with the adapter at 40. A slider at 52 gives 0.12,
                    // above 0.1, and sends; a slider at 45 gives 0.05 and sends only if the time
                    // limit has passed. With a zero range and no difference the ratio is NaN, the
                    // comparison fails, and only time decides.
                    double range = Adapter.RangeInfo.m_dMaximum - Adapter.RangeInfo.m_dMinimum;
                    double difference = Math.Abs(Adapter.RangeInfo.m_dValue - _sliderVM.CurrentValue);
                    double relativeDifference = difference / range;
                    TimeSpan timeSinceLastSend = DateTime.Now - _timeOfLastSend;
                    if (relativeDifference > MinRelativeChange || timeSinceLastSend > MinTimeBetweenUpdatesToCore)
                    {
                        SendSliderValue();
                        _lastSliderState = _sliderVM.CurrentSliderState;
                    }
                    else
                    {
                        // Stopping and starting again pushes the timer's next tick back a full
                        // interval from this movement. _lastSliderState stays unchanged here.
                        _sendTimer.Stop();
                        _sendTimer.Start();
                    }
                    break;
            }
        }


        private void SendSliderValue()
        {
            // Stopping the timer first keeps a pending tick from sending this value a second time;
            // the timestamp feeds the elapsed-time check while dragging.
            _sendTimer.Stop();
            _timeOfLastSend = DateTime.Now;
            // The text and the response both use the slider view model's range info, not the
            // adapter's, so the displayed value matches what is sent.
            SiSRangeInfo vmRangeInfo = _sliderVM.GetRangeInfo();

            UpdateValueText(vmRangeInfo);
            // Not a click, so no mouse-up type is set and no selection status is computed; the
            // status stays null.
            SendResponse(false, vmRangeInfo);
        }

        void _sliderVM_CurrentSliderStateChanged(object sender, EventArgs e)
        {
            // Only real state transitions go through; repeated notifications of the same state are
            // dropped.
            if (_sliderVM.CurrentSliderState != _lastSliderState)
            {
                SliderStateOrValueChanged();
            }
        }

        /// <summary>
        /// Example: precision 2, unit "mm", value 3.14159 gives ValueText "3.14 mm", Unit "mm" and
        /// ValueTextWithoutUnit "3.14", formatted in the current UI culture. An ignored precision
        /// gives a whole number, and an ignored or empty unit gives no suffix. A null rangeInfo
        /// returns early and leaves DoSelectAllText false.
        /// </summary>
        private void UpdateValueText(SiSRangeInfo rangeInfo)
        {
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
            // Set before ValueText is assigned so the setter does not parse the text just
            // formatted; it is cleared after both text properties are updated.
            _isInternalValueTextUpdate = true;
            ValueText = string.Format(CultureInfo.CurrentUICulture, "{0:" + formatString + "}{1}", rangeInfo.m_dValue, unit);
            Unit = unit.Trim();
            ValueTextWithoutUnit = string.Format(CultureInfo.CurrentUICulture, "{0:" + formatString + "}", rangeInfo.m_dValue);
            _isInternalValueTextUpdate = false;
            DoSelectAllText = true;
        }

        private void ParseValueText()
        {
            DoSelectAllText = false;
            // Trim removes any of these characters from both ends, not the unit as a whole word:
            // with unit "mm", "12 mm" becomes "12".
            string toTrim = " ";
            if (!string.IsNullOrWhiteSpace(Adapter.RangeInfo.m_sUnit))
            {
                toTrim += Adapter.RangeInfo.m_sUnit;
            }
            string valueString = ValueText.Trim(toTrim.ToCharArray());
            // Both '.' and ',' become the current culture's decimal separator, so "1.5" and "1,5"
            // both parse as 1.5; text that still holds two separators, such as "1,000.5", then
            // fails to parse.
            Regex regEx = new Regex("[.,]");
            valueString = regEx.Replace(valueString, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            double parsedValue;
            // On a parse failure nothing is sent and the typed text stays as it is; the indexer
            // reports it as an error.
            if (double.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out parsedValue))
            {
                if (!Adapter.RangeInfo.IsPrecisionIgnore())
                {
                    // Example: precision 1 turns 2.25 into 2.3, because midpoints round away from
                    // zero.
                    parsedValue = Math.Round(parsedValue, Adapter.RangeInfo.m_iPrecision, MidpointRounding.AwayFromZero);
                }
                // Clamps into the range: with minimum 0 and maximum 10, an input of 12 becomes 10
                // and -3 becomes 0.
                parsedValue = Math.Min(Adapter.RangeInfo.m_dMaximum, Math.Max(Adapter.RangeInfo.m_dMinimum, parsedValue));
                // The value is set between StartDrag and the later states, so the slider view
                // model reports a full drag that ends on the parsed value.
                _sliderVM.CurrentSliderState = SiESliderState.StartDrag;
                _sliderVM.CurrentValue = parsedValue;
                _sliderVM.CurrentSliderState = SiESliderState.Dragging;
                _sliderVM.CurrentSliderState = SiESliderState.StopDrag;
            }
            DoSelectAllText = true;
        }

        /// <summary>
        /// IDataErrorInfo check, the same for every column name. The text is trimmed as in
        /// ParseValueText but parsed with the UI culture and without separator replacement. It
        /// returns null when the text is valid or null, and a single space otherwise, which is
        /// non-empty and so counts as an error for a binding that validates through IDataErrorInfo.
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
    }
}
