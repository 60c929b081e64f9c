/*
 * Translates a view selection into its label by looking up IDS_ plus the enum member name in the
 * language manager, as a one-way converter.
 */
using FenraNo.Manager;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Converter
{
    public class SiCDentineConfigTextConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SiCDentineCoreControl.ViewSelection viewSelection = (SiCDentineCoreControl.ViewSelection)value;

            // Values outside the defined members return an empty string. A null or
            // non-ViewSelection value already throws at the unboxing cast above.
            if (Enum.IsDefined(typeof(SiCDentineCoreControl.ViewSelection), viewSelection))
            {
                return SiCLanguageManager.TranslateString("IDS_" + viewSelection, "");
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
