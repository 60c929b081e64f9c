/*
 * Formats a float for display only when a companion flag is true; it serves as a multi-binding
 * converter and returns itself from ProvideValue.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    public class SiCTristateFloatToBlowFactorConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }
        
        public object Convert( object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            string result = "";

            if (value == null)
                return DependencyProperty.UnsetValue;

            // The float must come first and the bool second, otherwise the result is an empty
            // string. Example: 2.5f with true gives "2.5" formatted in the thread's current
            // culture, not the culture argument. 2.5f with false gives "".
            if (value[0] is float && value[1] is Boolean)
            {
                float val = (float)value[0];
                bool MultipleValues = (bool)value[1];

                if (MultipleValues)
                    result = val.ToString();      
            }
            return result;
        }

        /// <summary>
        /// Throws, so bindings using this converter must stay one-way.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
