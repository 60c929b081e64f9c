/*
 * Turns a block attribute flag value into a short localized fit status, or "-" when nothing
 * matches; ConvertBack throws, so this converter works only in one-way bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using VelleVan.Consts;
using FenraNo.Manager;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    partial class SiCEFittingToStringConverter : MarkupExtension, IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            // The default for null, a non-flag value or an unmatched flag.
            string result = "-";
            if (value != null)
            {
                if (value is EBlockAttributeFlags )
                {
                    EBlockAttributeFlags flag = (EBlockAttributeFlags) value;  
                
                    // Bit tests run in priority order, so a value with both the heightOk and
                    // toSmall bits reports height OK.
                    if ((int)(flag  & EBlockAttributeFlags.heightOk) > 0) {
                        result = SiCLanguageManager.TranslateString("IDS_HeightOk");
                    } else if ((int)(flag & EBlockAttributeFlags.toSmall) > 0) {
                        result = SiCLanguageManager.TranslateString("IDS_ToSmall");
                    } else {
                        // Only an exact match to one of these three members gives the Ok text. Any
                        // other combination of bits falls through and keeps "-".
                        switch (flag) {
                            case EBlockAttributeFlags.undefined:
                            case EBlockAttributeFlags.fitting:
                            case EBlockAttributeFlags.attribValid:
                                result = SiCLanguageManager.TranslateString("IDS_Ok");
                            break;
                        }
                    }
                }
            }
            return result;
        }

        public object ConvertBack( object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture )
        {
          throw new System.NotImplementedException();
        }
    }
}
