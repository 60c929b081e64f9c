/*
 * Models a single slider inside a parameter editor and keeps a text form of the value
 * (CurrentText) in step with the numeric CurrentValue. Typed text first passes the coerce
 * callback. That callback drops minus signs when Minimum is not negative, cuts decimals to
 * Precision, clamps model-contrast parameters to their range and, in the NextGeneration style,
 * appends the unit. The changed callback then parses the text without its unit and writes
 * CurrentValue. Numeric changes and original-value updates rewrite CurrentText, and losing text
 * focus pulls out-of-range text back to the nearest limit.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FenraNo;
using FenraNo.CustomControls;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel;
using SiCommonResources;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel
{
    public class SiCParameterEditorItemSliderItemViewModel : SiCSliderViewModel
    {
        #region IsLast

        [Browsable(false)]
        public bool IsLast
        {
            get { return (bool)GetValue(IsLastProperty); }
            set { SetValue(IsLastProperty, value); }
        }

        /// <summary>
        /// Set by the owning slider editor from the item's position; a lone slider gets both
        /// IsFirst and IsLast.
        /// </summary>
        public static readonly DependencyProperty IsLastProperty =
            DependencyProperty.Register("IsLast", typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false));

        #endregion

        #region IsFirst

        [Browsable(false)]
        public bool IsFirst
        {
            get { return (bool)GetValue(IsFirstProperty); }
            set { SetValue(IsFirstProperty, value); }
        }

        public static readonly DependencyProperty IsFirstProperty =
            DependencyProperty.Register("IsFirst", typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false));

        #endregion

        #region IsTextKeyboardFocused

        [Browsable(false)]
        public bool IsTextKeyboardFocused
        {
            get { return (bool)GetValue(IsTextKeyboardFocusedProperty); }
            set { SetValue(IsTextKeyboardFocusedProperty, value); }
        }

        /// <summary>
        /// Read by the owning editor to route Tab; its changed callback corrects the text when
        /// focus leaves the box.
        /// </summary>
        public static readonly DependencyProperty IsTextKeyboardFocusedProperty =
            DependencyProperty.Register("IsTextKeyboardFocused", typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false, IsTextKeyboardFocusedPropertyChanged));

        /// <summary>
        /// Acts only when focus is lost (new value false). The unit is stripped, the text is
        /// parsed, and a value outside Minimum..Maximum is replaced by the nearer limit: with unit
        /// "mm" and range 0 to 50, "70 mm" becomes "50". Unparsable text is left as it is.
        /// </summary>
        private static void IsTextKeyboardFocusedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var sliderVM = sender as SiCParameterEditorItemSliderItemViewModel;

            if (args.NewValue != null)
            {
                if ((bool)args.NewValue == false && sliderVM.CurrentText != null)
                {
                    double val = double.NaN;
                    string textWithoutUnit = sliderVM.CurrentText.ToString();
                    // An empty Unit is found at index 0, which fails the > 0 test, so nothing is
                    // removed.
                    int indexOfUnitInText = textWithoutUnit.IndexOf(sliderVM.Unit);
                    if (indexOfUnitInText > 0)
                        textWithoutUnit = textWithoutUnit.Remove(indexOfUnitInText).Trim();
                    if (Double.TryParse(textWithoutUnit, out val))
                    {
                        if (val < sliderVM.Minimum)
                        {
                            sliderVM.CurrentText = sliderVM.Minimum.ToString();
                            return;
                        }
                        else if (val > sliderVM.Maximum)
                        {
                            sliderVM.CurrentText = sliderVM.Maximum.ToString();
                            return;
                        }
                    }
                }
            }
        }
        #endregion

        #region ParameterType

        [Browsable(false)]
        public SiEConfigParameters ParameterType
        {
            get { return (SiEConfigParameters)GetValue(ParameterTypeProperty); }
            set { SetValue(ParameterTypeProperty, value); }
        }

        /// <summary>
        /// Defaults to SiNa; the editor sets it from the parameter, and coercion uses it to decide
        /// whether to clamp.
        /// </summary>
        public static readonly DependencyProperty ParameterTypeProperty =
            DependencyProperty.Register("ParameterType", typeof(SiEConfigParameters), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(SiEConfigParameters.SiNa));

        #endregion

        #region SetTextFocusSwitch

        [Browsable(false)]
        public bool SetTextFocusSwitch
        {
            get { return (bool)GetValue(SetTextFocusSwitchProperty); }
            set { SetValue(SetTextFocusSwitchProperty, value); }
        }

        /// <summary>
        /// The editor sets this to true to ask for keyboard focus on the text box.
        /// </summary>
        public static readonly DependencyProperty SetTextFocusSwitchProperty =
            DependencyProperty.Register("SetTextFocusSwitch", typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false));

        #endregion

        #region CurrentText

        [Browsable(false)]
        public string CurrentText
        {
            get { return (string)GetValue(CurrentTextProperty); }
            set { SetValue(CurrentTextProperty, value); }
        }

    

        /// <summary>
        /// Defaults to null; WPF runs CurrentTextCoerceValue on every write before
        /// CurrentTextPropertyChanged sees the result.
        /// </summary>
        public static readonly DependencyProperty CurrentTextProperty =
            DependencyProperty.Register("CurrentText", typeof(string), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(null, CurrentTextPropertyChanged, CurrentTextCoerceValue));

        /// <summary>
        /// Turns the coerced text back into CurrentValue, using the previous text to spot a decimal
        /// entry that is still being typed.
        /// </summary>
        private static void CurrentTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCParameterEditorItemSliderItemViewModel sliderVM = sender as SiCParameterEditorItemSliderItemViewModel;

            double newValue = double.NaN;
            double oldValue = double.NaN;

            bool isNewvalueConvertable = false;
            bool isOldValueConvertable = false;
           
            string stringOldValueWithoutunit = null;
            string stringNewValueWithoutUnit = null;

            if (args.NewValue != null)
            {
                stringNewValueWithoutUnit = args.NewValue.ToString();
                // A unit found after the number is cut off together with everything behind it, and
                // the rest is trimmed, so "12 mm" parses as 12.
                int indexOfUnitInCurrentText = stringNewValueWithoutUnit.IndexOf(sliderVM.Unit);
                //Der 1.teil soll ausgehend von dieser Überlegung:
                //für den fall dass der unit teil in Currenttext vorhanden ist,wird der wert ohne Unit geholt und danach getrimmt
                if (indexOfUnitInCurrentText > 0)
                {
                        stringNewValueWithoutUnit = stringNewValueWithoutUnit.Remove(indexOfUnitInCurrentText);
                        stringNewValueWithoutUnit = stringNewValueWithoutUnit.Trim();
                }
                isNewvalueConvertable = double.TryParse(stringNewValueWithoutUnit, out newValue);
            
            }

            if (args.OldValue != null)
            {
                // The old text is parsed the same way; its value is only used to detect a fraction
                // that the user is removing.
                stringOldValueWithoutunit = args.OldValue.ToString();
                int indexOfUnitInCurrentText = stringOldValueWithoutunit.IndexOf(sliderVM.Unit);
                //Der 1.teil soll ausgehend von dieser Überlegung:
                //für den fall dass der unit teil in Currenttext vorhanden ist,wird der wert ohne Unit geholt und danach getrimmt
                if (indexOfUnitInCurrentText >= 0)
                {
                    stringOldValueWithoutunit = stringOldValueWithoutunit.Remove(indexOfUnitInCurrentText);
                    stringOldValueWithoutunit = stringOldValueWithoutunit.Trim();
                }
                isOldValueConvertable = double.TryParse(stringOldValueWithoutunit, out oldValue);

               
            }

            if (isNewvalueConvertable)
            {
                if (!double.IsNaN(newValue))
                {
                    if (isOldValueConvertable && oldValue != double.NaN)
                    {
                        // If the old value had a fraction and the new text still shows a comma or
                        // point but parses to a whole number (for example "2." after 2.5),
                        // CurrentValue is left alone so the text is not overwritten mid-edit.
                        if (oldValue != Math.Floor(oldValue))
                        {
                            if (newValue == Math.Floor(newValue))
                            {
                                if (args.NewValue.ToString().Contains(",") || args.NewValue.ToString().Contains("."))
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // Any other parseable text becomes the numeric value.
                    sliderVM.CurrentValue = newValue;
                }
            }
        }

        //handling commainput of a doublenumber
        private static object CurrentTextCoerceValue(DependencyObject sender, object baseValue)
        {
            // Starts from the raw text; each step below may replace it, and non-string values skip
            // straight to the parameter check.
            object returnValue = baseValue;
            SiCParameterEditorItemSliderItemViewModel sliderVM = sender as SiCParameterEditorItemSliderItemViewModel;

            if (baseValue is string)
            {
                string comma = string.Empty;
                string valueStr = (baseValue as string);

                bool converted = false;
                double c = double.NaN;

                // Whichever separator is present becomes the decimal mark, with the comma checked
                // first.
                if (valueStr.Contains(","))
                {
                    comma = ",";
                }
                else if (valueStr.Contains("."))
                {
                    comma = ".";
                }

                //Quick'n'Dirty
                if (valueStr.Contains("-"))
                {
                    // Every minus sign is removed and a single leading one is restored only for a
                    // negative Minimum: "5-" becomes "5" when Minimum is 0, and "-5" when Minimum
                    // is -10.
                    string valueStr_withoutMinus = valueStr.Replace("-", "");
                    returnValue = valueStr_withoutMinus;

                    //only restore the sign if sliderVM.Minimum is below 0
                    if (sliderVM.Minimum < 0)
                        returnValue = valueStr_withoutMinus.Insert(0, "-");

                    valueStr = returnValue as string;
                }

                if (!string.IsNullOrEmpty(comma))
                {
                    int pos = valueStr.IndexOf(comma);
                    // With Precision 0, everything from the separator on is dropped, so "3.7"
                    // becomes "3". Otherwise Precision 1 cuts "3.75" to "3.7" if that parses. Text
                    // with fewer decimals than Precision is kept as typed.
                    if (sliderVM.Precision == 0)
                    {
                        returnValue = valueStr.Substring(0, pos);
                    }
                    else if (pos + sliderVM.Precision + 1 <=  valueStr.Length)
                    {
                        valueStr = valueStr.Substring(0, pos + sliderVM.Precision + 1);
                        converted = double.TryParse(valueStr, out c);

                        if (converted)
                        {
                            returnValue = valueStr;
                        }
                    }
                }

                //Within CoerceValue Callback Previous Value property  such as (Minimum, Maximum…) might have been initialise
                if (string.IsNullOrEmpty(returnValue as string))
                    returnValue = sliderVM.Minimum.ToString();
            }


            // Only these four model-contrast parameters are clamped during coercion; other
            // parameters may hold out-of-range text until focus leaves the box.
            bool isToothBasedColorBackground_Parameter = false;
            switch (sliderVM.ParameterType)
            {
                case SiEConfigParameters.ModelContrastVariot:
                case SiEConfigParameters.ModelContrastS25:
                case SiEConfigParameters.ModelContrastCandulor:
                case SiEConfigParameters.ModelContrast3ShapeTrios:
                    isToothBasedColorBackground_Parameter = true;
                    break;
                default:
                    break;
            }

            //Handling value is upgrade or lower
            if (isToothBasedColorBackground_Parameter)
            {
                //Convert numerical value to double in Order to compare the value
                double mCurrentTextValue;

                if (returnValue is string)
                {
                    // The unit is stripped first, because text coerced earlier in the
                    // NextGeneration style already carries it.
                    int indexOfUnitInCurrentText = (returnValue as string).IndexOf(sliderVM.Unit);
                    if (indexOfUnitInCurrentText >= 0)
                    {
                        returnValue = (returnValue as string).Remove(indexOfUnitInCurrentText);
                        returnValue = (returnValue as string).Trim();
                    }
                }

                if (double.TryParse(returnValue as string, out mCurrentTextValue))
                {
                    // With a range of 5 to 10, "12" becomes "10" and "2" becomes "5". With a
                    // negative Minimum, lower values are left unclamped, so "-20" stays when the
                    // minimum is -10.
                    if (mCurrentTextValue > sliderVM.Maximum)
                    {
                        returnValue = sliderVM.Maximum.ToString();
                    }

                    else if (mCurrentTextValue < sliderVM.Minimum)
                    {
                        if (sliderVM.Minimum >= 0)
                             returnValue = sliderVM.Minimum.ToString();
                    }
                }
            }

            // In this style the stored text ends with a space and the unit, which is why every
            // parser here strips the unit first.
            if (SiCThemeSettings.CurrentControlStyle == EControlStyle.NextGeneration)
            {
                returnValue = returnValue + " " + sliderVM.Unit;
            }

            return  returnValue;
        }

        #endregion

        #region HasBanner

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("ob das Parameter ein Banner hat.")]
        public bool HasBanner
        {
            get { return (bool)GetValue(HasBannerProperty); }
            set { SetValue(HasBannerProperty, value); }
        }

        /// <summary>
        /// The slider editor sets this for a new slider when its banner is visible in the
        /// NextGeneration style.
        /// </summary>
        public static readonly DependencyProperty HasBannerProperty =
            DependencyProperty.Register("HasBanner", typeof(bool), typeof(SiCParameterEditorItemSliderItemViewModel), new FrameworkPropertyMetadata(false));

        #endregion

        protected override void OnCurrentValueChanged(double oldValue, double newValue)
        {
            base.OnCurrentValueChanged(oldValue, newValue);

            // Mirrors each numeric change into the text, which then passes coercion again.
            CurrentText = newValue.ToString();
        }

        protected override void OnUpdateOriginalValue(SiSRangeInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);

            if (updateValue != null)
            {
                // The base handles the new range first; the text is then refreshed from
                // CurrentValue.
                CurrentText = CurrentValue.ToString();
            }
        }
    }




}
