/*
 * Models a numeric slider parameter whose value can also be typed as text, keeping the text and
 * the numeric CurrentValue in step. Typed text first passes CurrentTextCoerceValue, which fixes
 * the sign, cuts decimals to Precision, clamps calibration parameters and may append the unit.
 * CurrentTextPropertyChanged then strips the unit and parses the text into CurrentValue. A
 * CurrentValue change rewrites the text, updates CorrectedCurrentValue and restarts a 500 ms
 * timer, so the base class hears of the value only after input pauses. Losing keyboard focus
 * clamps out-of-range text to Minimum or Maximum.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using VelleVan.Consts;
using FenraNo;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemSliderItemViewModel : SiCSliderViewModel
    {
        public static readonly DependencyProperty IsLastProperty = DependencyProperty.Register("IsLast",
            typeof (bool), typeof (SiCParameterEditorItemSliderItemViewModel),
            new FrameworkPropertyMetadata (false));

        public static readonly DependencyProperty IsFirstProperty = DependencyProperty.Register("IsFirst",
           typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel),
          new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Its change callback performs the range clamp when the text box loses focus.
        /// </summary>
        public static readonly DependencyProperty IsTextKeyboardFocusedProperty = DependencyProperty.Register("IsTextKeyboardFocused",
           typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false, IsTextKeyboardFocusedPropertyChanged));

        public static readonly DependencyProperty ParameterTypeProperty = DependencyProperty.Register("ParameterType",
           typeof(SiEConfigParameters), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(SiEConfigParameters.Default));

        public static readonly DependencyProperty SetTextFocusSwitchProperty = DependencyProperty.Register("SetTextFocusSwitch",
             typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Every assigned text is coerced first and then parsed by the change callback.
        /// </summary>
        public static readonly DependencyProperty CurrentTextProperty = DependencyProperty.Register("CurrentText",
            typeof(String), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(null, CurrentTextPropertyChanged, CurrentTextCoerceValue));

        public static readonly DependencyProperty IsQualitativeProperty = DependencyProperty.Register("IsQualitative",
            typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty QualitativeMinimumProperty = DependencyProperty.Register("QualitativeMinimum",
            typeof(String), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty QualitativeMaximumProperty = DependencyProperty.Register("QualitativeMaximum",
            typeof(String), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Written in this class only by CalculateCorrectedCurrentValue, and only for
        /// OrreTubeAlignment; for other parameters it keeps its default 0.0 unless set from
        /// outside.
        /// </summary>
        public static readonly DependencyProperty CorrectedCurrentValueProperty = DependencyProperty.Register("CorrectedCurrentValue",
            typeof(double), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(0.0));
       
        /// <summary>
        /// Acts only when focus is lost (new value false). The unit is cut off only when it appears
        /// after the first character, and unparsable text is left unchanged. For example, with unit
        /// "mm", the text "120 mm" and Maximum 100 gives the number 120, and the text becomes
        /// "100".
        /// </summary>
        private static void IsTextKeyboardFocusedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCParameterEditorItemSliderItemViewModel vm = sender as SiCParameterEditorItemSliderItemViewModel;
            if (args.NewValue != null && (bool)args.NewValue == false)
            {
                double tempValue;
                string focusText = vm.CurrentText;
                if (focusText != null)
                {
                    int index = focusText.IndexOf(vm.Unit);
                    if (index > 0)
                    {
                        focusText = focusText.Remove(index).Trim();
                    }
                }
                if(focusText != null && double.TryParse(focusText, out tempValue))
                {
                    if (tempValue < vm.Minimum)
                    {
                        // This assignment also goes through coercion and the change callback, so
                        // CurrentValue follows the clamped text.
                        vm.CurrentText = vm.Minimum.ToString();
                    }
                    else if (tempValue > vm.Maximum)
                    {
                        vm.CurrentText = vm.Maximum.ToString();
                    }
                } 
            }          
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsLast
        {
            get { return (bool) GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsFirst
        {
            get { return (bool)GetValue(IsFirstProperty); }
            set { SetValue(IsFirstProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsTextKeyboardFocused
        {
            get { return (bool)GetValue(IsTextKeyboardFocusedProperty); }
            set { SetValue(IsTextKeyboardFocusedProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public SiEConfigParameters ParameterType
        {
            get { return (SiEConfigParameters)GetValue(ParameterTypeProperty); }
            set { SetValue(ParameterTypeProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public bool SetTextFocusSwitch
        {
            get { return (bool)GetValue(SetTextFocusSwitchProperty); }
            set { SetValue(SetTextFocusSwitchProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public String CurrentText
        {
            get { return (String)GetValue(CurrentTextProperty); }
            set { SetValue(CurrentTextProperty, value); }
        }

        public double CorrectedCurrentValue
        {
            get { return (double)GetValue(CorrectedCurrentValueProperty); }
            set { SetValue(CorrectedCurrentValueProperty, value); }
        }

        /// <summary>
        /// A qualitative slider shows QualitativeMinimum and QualitativeMaximum as its end labels.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsQualitative
        {
            get { return (bool)GetValue(IsQualitativeProperty); }
            set { SetValue(IsQualitativeProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public String QualitativeMinimum
        {
            get { return (String)GetValue(QualitativeMinimumProperty); }
            set { SetValue(QualitativeMinimumProperty, value); }
        }

        [System.ComponentModel.Browsable(false)]
        public String QualitativeMaximum
        {
            get { return (String)GetValue(QualitativeMaximumProperty); }
            set { SetValue(QualitativeMaximumProperty, value); }
        }

        /// <summary>
        /// Parses both the old and the new text, each with the unit suffix removed, and pushes the
        /// new number into CurrentValue. Text that does not parse, such as "" or "-", leaves
        /// CurrentValue unchanged.
        /// </summary>
        private static void CurrentTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCParameterEditorItemSliderItemViewModel vm = sender as SiCParameterEditorItemSliderItemViewModel;
            double oldValue = double.NaN;
            double newValue = double.NaN;
            bool isNewNummber = false;
            bool isOldNummber = false;

            string old;
            string temp;

            if (args.NewValue != null)
            {
                temp = args.NewValue.ToString();

                int index = temp.IndexOf(vm.Unit);
                if (index > 0)
                {
                    temp = temp.Remove(index);
                    temp = temp.Trim();
                }

                isNewNummber = double.TryParse(temp, out newValue);
            }
            if (args.OldValue != null)
            {
                old = args.OldValue.ToString();
                int index = old.IndexOf(vm.Unit);
                if (index >= 0)
                {
                    old = old.Remove(index);
                    old = old.Trim();
                }
                isOldNummber = double.TryParse(old, out oldValue);
            }

            if (isNewNummber && !double.IsNaN(newValue))
            {
                // Skips the update when the old value had a fraction, the new one is whole and the
                // new text still holds a separator. For example, going from "2.5" to "2." while
                // deleting keeps CurrentValue at 2.5, so OnCurrentValueChanged does not rewrite
                // the text to "2" and drop the separator mid-edit.
                if (isOldNummber && oldValue != double.NaN && oldValue != Math.Floor(oldValue) && newValue == Math.Floor(newValue))
                {
                    if (args.NewValue.ToString().Contains(",") || args.NewValue.ToString().Contains("."))
                    {
                        return;
                    }
                }
                vm.CurrentValue = newValue;
            }
        }

        /// <summary>
        /// Normalises typed text before it is stored. The comma is checked before the dot, so a
        /// text holding both is cut at the comma.
        /// </summary>
        private static object CurrentTextCoerceValue(DependencyObject sender, Object baseValue)
        {
            object newValue = baseValue;
            SiCParameterEditorItemSliderItemViewModel vm = sender as SiCParameterEditorItemSliderItemViewModel;
            if (baseValue is string)
            {
                string splitter = string.Empty;
                string text = baseValue.ToString();
                bool floatConvRight;
                double InputValue;

                if (text.Contains(","))
                {
                    splitter = ",";
                }
                else if (text.Contains("."))
                {
                    splitter = ".";
                }

                // Every minus sign is removed and one is put back in front only if the range
                // allows negatives. For example, "5-" becomes "-5" with Minimum -10, but "5" with
                // Minimum 0.
                if (text.Contains("-"))
                {
                    string tempText = text.Replace("-", "");
                    newValue = tempText;
                    if (vm.Minimum < 0)
                    {
                        newValue = tempText.Insert(0, "-");
                    }
                    text = (string)newValue;
                }

                // Cuts decimals to Precision without rounding. With Precision 0, "3.75" becomes
                // "3"; with Precision 2, "3.14159" has its separator at index 1, so 1+2+1=4
                // characters are kept, giving "3.14". A shorter text such as "3.1" is kept as is.
                if (!string.IsNullOrEmpty(splitter))
                {
                    int index = text.IndexOf(splitter);
                    if (vm.Precision == 0)
                    {
                        newValue = text.Substring(0, index);
                    }
                    else if (index + vm.Precision + 1 <= text.Length)
                    {
                        text = text.Substring(0, index + vm.Precision + 1);
                        floatConvRight = double.TryParse(text, out InputValue);
                        if (floatConvRight)
                        {
                            newValue = text;
                        }
                    }
                }

                // Empty text becomes Minimum as text.
                if (string.IsNullOrEmpty(newValue as string))
                {
                    newValue = vm.Minimum.ToString();
                }
            }
            
            double doc;
            switch (vm.ParameterType)
            {
                case SiEConfigParameters.WidthCalibration:
                case SiEConfigParameters.LeftCalibration:
                case SiEConfigParameters.HighCalibration:
                case SiEConfigParameters.PosCalibration:
                    if (newValue is string)
                    {
                        int index = ((string) newValue).IndexOf(vm.Unit);
                        if (index >= 0)
                        {
                            newValue = ((string) newValue).Remove(index);
                            newValue = ((string) newValue).Trim();
                        }
                    }
                    // Only the four calibration parameters are clamped here. The upper bound
                    // always applies: "70" with Maximum 50 becomes "50". The lower bound applies
                    // only when Minimum is zero or more, so a negative range is never raised to
                    // its Minimum.
                    if (double.TryParse(newValue as string, out doc))
                    {
                        if (doc > vm.Maximum)
                        {
                            newValue = vm.Maximum.ToString();
                        }
                        else if (doc < vm.Minimum && vm.Minimum >= 0)
                        {
                            newValue = vm.Minimum.ToString();
                        }
                    }
                    break;
            }
            // In the BlueGrey_Solid style the unit is appended, e.g. "3.14 mm"; this is why the
            // change and focus handlers strip the unit before parsing.
            if (FenraNo.SiCThemeSettings.CurrentControlStyle == EControlStyle.BlueGrey_Solid)
            {
                newValue = (newValue == null ? null : newValue.ToString()) + " " + vm.Unit;
            }
            return newValue;
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("ob das Parameter ein Banner hat.")]
        public bool HasBanner
        {
            get { return (bool)GetValue(HasBannerProperty); }
            set { SetValue(HasBannerProperty, value); }
        }
        public static readonly DependencyProperty HasBannerProperty = DependencyProperty.Register("HasBanner",
            typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel),
            new FrameworkPropertyMetadata(false));
        
        /// <summary>
        /// Replaces the immediate base call: the text and corrected value update at once, but
        /// base.OnCurrentValueChanged runs only from the send timer.
        /// </summary>
        protected override void OnCurrentValueChanged(double oldValue, double newValue)
        {
            CurrentText = newValue.ToString();
            CalculateCorrectedCurrentValue();
            StartSendTimer(oldValue, newValue);
        }

        /// <summary>
        /// After the base applies an update, the text is refreshed from CurrentValue; a null update
        /// leaves the text alone.
        /// </summary>
        protected override void OnUpdateOriginalValue(SiSRangeInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);
            if (updateValue != null)
            {
                CurrentText = CurrentValue.ToString();
            }
        }

        /// <summary>
        /// Mirrors the value inside the range for OrreTubeAlignment: Minimum 0, Maximum 100 and
        /// CurrentValue 30 give 70.
        /// </summary>
        private void CalculateCorrectedCurrentValue()
        {
            if (ParameterType == SiEConfigParameters.OrreTubeAlignment)
            {
                CorrectedCurrentValue = Minimum + Maximum - CurrentValue;
            }
        }

        /// <summary>
        /// Debounce state for StartSendTimer: the timer is created on first use, and the pending
        /// fields hold the arguments of the latest change.
        /// </summary>
        private DispatcherTimer _timerSendData;
        private const int _sendDelayInMs = 500;
        private double _pendingOldValue;
        private double _pendingNewValue;

        /// <summary>
        /// Every call overwrites both pending values and restarts the 500 ms wait, so only the last
        /// change within a burst is forwarded. Changes 10→11→12 in quick succession reach the base
        /// once, with old value 11 and new value 12, not 10 and 12.
        /// </summary>
        private void StartSendTimer(double oldValue, double newValue)
        {
            _pendingOldValue = oldValue;
            _pendingNewValue = newValue;

            if (_timerSendData != null)
            {
                _timerSendData.Stop();
            }
            else
            {
                // Bound to this object's dispatcher at Send priority, so ticks run on the thread
                // that owns the view model.
                _timerSendData = new DispatcherTimer(DispatcherPriority.Send, Dispatcher);
                _timerSendData.Interval = TimeSpan.FromMilliseconds(_sendDelayInMs);
                // Calls base explicitly; calling this class's OnCurrentValueChanged would only
                // restart the timer. Stopping first makes each burst produce a single call.
                _timerSendData.Tick += (sender, e) => { _timerSendData.Stop(); base.OnCurrentValueChanged(_pendingOldValue, _pendingNewValue); return; };
            }

            _timerSendData.Start();
        }
    }
}
