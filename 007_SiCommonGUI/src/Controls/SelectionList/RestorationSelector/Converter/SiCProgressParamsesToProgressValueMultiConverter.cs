/*
 * Looks up mill update progress for one key in a dictionary; the key and the dictionary may arrive
 * in either binding slot. The result is the numeric progress, or the header or info text when the
 * target is a string. Mismatched inputs and absent keys fall back to 0.0, or to null for string
 * targets. A binding count other than two always gives 0.0.
 */
using VelleVan.Consts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter
{
    class SiCProgressParamsesToProgressValueMultiConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return 0d;
            }
            string key;
            IDictionary<string, VelleVan.Consts.SiSNewMillUpdateProgressParams> dic;
            if (values[0] is string && (values[1] is IDictionary<string, SiSNewMillUpdateProgressParams>))
            {
                key = (string)values[0];
                dic = (IDictionary<string, SiSNewMillUpdateProgressParams>)values[1];
            }
            else if (values[1] is string && (values[0] is IDictionary<string, SiSNewMillUpdateProgressParams>))
            {
                key = (string)values[1];
                dic = (IDictionary<string, SiSNewMillUpdateProgressParams>)values[0];
            }
            else
            {
                if (targetType.Equals(typeof(string)))
                    return null;
                return 0d;
            }
            // ContainsKey is checked before indexing, so an absent key never throws and falls
            // through to the defaults below.
            if (dic.ContainsKey(key))
            {
                if (targetType.Equals(typeof(string)))
                {
                    var par = parameter as string;
                    // Only the exact parameter "Header" selects sProgressHeader; any other
                    // parameter, or none, gives sProgressInfo.
                    if (!string.IsNullOrEmpty(par) && par == "Header")
                        return dic[key].sProgressHeader;
                    else
                        return dic[key].sProgressInfo;
                }
                // Every non-string target type receives dProgress, whatever the parameter.
                return dic[key].dProgress;
            }
            if (targetType.Equals(typeof(string)))
                return null;
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
