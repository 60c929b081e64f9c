/*
 * Converter that enables an add or remove button from a restoration count, with the button type
 * passed as the converter parameter. Add is enabled for any count that parses, and remove only for
 * positive counts. Null or unparseable input yields false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCRestorationCounterToIsEnabledConverter : MarkupExtension, IValueConverter
    {
        public enum Buttontype
        {
            ADDBUTTON, 
            REMOVEBUTTON
        };

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null count disables both button types.
            if (value == null)
            {
                return false;
            }

            bool isEnabled = false;
            int intValue; 
            Buttontype type;
           
            // The count is parsed from its string form, so both 3 and "3" are accepted. The
            // parameter must match an enum name with exact case. A null parameter throws at
            // ToString.
            if( Int32.TryParse(value.ToString(), out intValue) 
                && Enum.TryParse<Buttontype>(parameter.ToString(), out type))
            {                
                switch (type)
                {
                    case Buttontype.ADDBUTTON:
                        // Add is enabled whatever the count, including 0 or negative values.
                        isEnabled = true;
                        break;
                    case Buttontype.REMOVEBUTTON:
                        // For example, 2 enables remove, while 0 and -1 both leave it disabled.
                        if (intValue > 0)
                        {
                            isEnabled = true;
                        }
                        else if (intValue == 0)
                        {
                            isEnabled = false;
                        }
                        break;
                    // This is reached when Enum.TryParse accepts a numeric parameter such as "5"
                    // that names no member; such a value enables the button.
                    default:
                        isEnabled = true;
                        break;
                }
            }            
            return isEnabled;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
