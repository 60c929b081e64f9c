/*
 * Builds a tooth label from a multi-binding of a tooth-number string and an upper-jaw flag. A
 * single number, or a pair written as "a-b", is mapped through SiCOdontogramManager; a pair is
 * shown as lowest-highest. An empty tooth number shows the translated upper-jaw or lower-jaw text
 * instead. Any exception during conversion yields an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using SiCommonGUI.Managers;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCToothNumberOrModelForActualOdontogramMulitConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two bound values are required; any other count returns the double 0.0, not a
            // string.
            if (values.Length != 2)
                return 0.0;

            string ret = string.Empty;
            try
            {
                string toothNumber = (string)values[0];
                if (!string.IsNullOrEmpty(toothNumber))
                {
                    // Text with more than one hyphen, or with a part that is not a number, matches
                    // neither branch and keeps the empty string; "11-12-13" and "-5" both do this.
                    string[] splitted = toothNumber.Split('-');
                    if (splitted.Length > 0)
                    {
                        uint firstToothNumber;
                        uint secondToothNumber;
                        if (splitted.Length == 1 && uint.TryParse(splitted[0].ToString(), out firstToothNumber))
                        {
                            ret = SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(firstToothNumber).ToString();
                        }
                        else if (splitted.Length == 2 && uint.TryParse(splitted[0].ToString(), out firstToothNumber) && uint.TryParse(splitted[1].ToString(), out secondToothNumber))
                        {
                            uint[] nums = { SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(firstToothNumber), SiCOdontogramManager.Instance.GetToothNoForActualOdontogram(secondToothNumber) };
                            // Min and Max order the mapped pair, so mapped numbers 14 and 11 give
                            // "11-14" whatever order they arrive in.
                            ret = string.Format("{0}-{1}", nums.Min(), nums.Max());
                        }
                    }

                }
                else
                {
                    // values[1] is read only when no tooth number is given; a value that is not a
                    // bool, such as an unset binding, throws InvalidCastException and ends in the
                    // catch that returns an empty string.
                    bool upperJaw = (bool)values[1];
                    if (upperJaw)
                        ret = SiCLanguageManager.TranslateString("IDS_UpperJaw", "");
                    else
                        ret = SiCLanguageManager.TranslateString("IDS_LowerJaw", "");
                }
            }
            catch (Exception)
            {
                ret = string.Empty;
            }  
            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
