using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using FenraNo.Manager;

namespace SiCommonGUI.Converters
{
    /// <summary>
    /// Converter providing the resource or translation for a resource key.
    /// </summary>
    public class SiCResourceKeyToObjectConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Gets/sets the FallbackValue, if a resource can't be retrieved 
        /// corresponding to the ConverterParameter input.
        /// </summary>
        public object FallbackValue { get; set; }

        /// <summary>
        /// Converts a string to a value by locating the corresponding translation.
        /// </summary>
        /// <param name="value">The input value to convert.</param>
        /// <param name="targetType">The type of the target.</param>
        /// <param name="parameter">Additional parameter given to the return value factory, e.g. for additional string formatting.</param>
        /// <param name="culture">The culture to perform the conversion method.</param>
        /// <returns>The translated value associated with the provided key.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values become null here and skip translation, but they still reach the
            // resource lookup through ToString.
            var str = value as string;
            
            // respect IDS labels
            if (!string.IsNullOrWhiteSpace(str) && str.StartsWith("IDS", StringComparison.OrdinalIgnoreCase))
            {
                // Keys starting with "IDS" in any case are translated first. A null or empty
                // translation falls through to the resource lookup with the same key.
                var translation = SiCLanguageManager.TranslateString(str);
                if (!string.IsNullOrEmpty(translation)) return translation;
            }

            // A null value skips the lookup, since ToString is called on it.
            // TryFindResource returns null when the key is missing.
            var resource = value == null ? null : Application.Current.TryFindResource(value.ToString());
            if (resource != null)
                return resource;

            var result = DependencyProperty.UnsetValue;
            // Without a fallback, UnsetValue lets the binding apply its own FallbackValue.
            if (FallbackValue == null)
                return result;

            result = FallbackValue;
            // A string fallback is itself treated as a translation key. Unlike the check above, an
            // empty translation replaces the fallback here, and only null keeps the raw fallback
            // text.
            if (result is string strRes)
            {
                var translation = SiCLanguageManager.TranslateString(strRes);
                if (translation != null)
                    result = translation;
            }               
            
            return result;
        }

        /// <summary>
        /// Throws <see cref="NotImplementedException"/> due to one way conversion.
        /// </summary>
        /// <param name="value">The input value to convert.</param>
        /// <param name="targetType">The type of the target.</param>
        /// <param name="parameter">Additional parameter given to the return value factory, e.g. for additional string formatting.</param>
        /// <param name="culture">The culture to perform the conversion method.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Returning itself allows inline use with FallbackValue set in markup.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
