using System;
using System.ComponentModel;
using System.Globalization;

namespace FenraNo.Markup
{
    /// <summary>
    /// Converts a value to the type a binding target wants.
    /// </summary>
    public static class SiCTargetTypeConverter
    {
        /// <summary>
        /// Returns <paramref name="value"/> as it is when it already has
        /// <paramref name="targetType"/> (or is null); else converts it with the type converter of
        /// <paramref name="targetType"/>, or failing that with <see cref="System.Convert"/>.
        /// </summary>
        public static object Convert(object value, Type targetType, ITypeDescriptorContext context)
        {
            if (value == null || targetType == null || targetType.IsInstanceOfType(value))
            {
                return value;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(targetType);
            if (converter.CanConvertFrom(context, value.GetType()))
            {
                return converter.ConvertFrom(context, CultureInfo.CurrentCulture, value);
            }
            return System.Convert.ChangeType(value, targetType, CultureInfo.CurrentCulture);
        }
    }
}
