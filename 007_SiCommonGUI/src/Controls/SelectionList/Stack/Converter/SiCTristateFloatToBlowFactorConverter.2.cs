using VelleVan.Workpiece;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.SelectionList.Stack.Converter
{
    /// <summary>
    /// Defines the <see cref="SiCTristateFloatToBlowFactorConverter" />
    /// </summary>
    public class SiCTristateFloatToBlowFactorConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Provides the value
        /// </summary>
        /// <param name="serviceProvider">The <see cref="IServiceProvider"/></param>
        /// <returns>The <see cref="object"/></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// The Convert
        /// </summary>
        /// <param name="value">The value<see cref="object[]"/></param>
        /// <param name="targetType">The targetType<see cref="Type"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object"/></returns>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
              string result = "";

              // Only a null array short-circuits; an array shorter than two entries would throw on
              // the index below.
              if (value == null)
              {
                  return DependencyProperty.UnsetValue;
              }

              // The first value must be a boxed float and the second a bool; a double or other
              // type leaves the text empty.
              if (value[0] is float && value[1] is bool)
              {
                  float floatValue = (float)value[0];
                  bool isActive = (bool)value[1];
                  // When the value is inactive the text is empty rather than UnsetValue, so the
                  // target shows nothing.
                  if (isActive)
                  {
                    // ToString without arguments uses the current thread culture, not the culture
                    // the binding passes in, so 1.5 may show as "1,5".
                    result = floatValue.ToString();
                  }
              }

              return result;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value<see cref="object"/></param>
        /// <param name="targetTypes">The targetTypes<see cref="Type[]"/></param>
        /// <param name="parameter">The parameter<see cref="object"/></param>
        /// <param name="culture">The culture<see cref="System.Globalization.CultureInfo"/></param>
        /// <returns>The <see cref="object[]"/></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
