/*
 * Converts a string or a TKey value into a TPosKey. A string is first turned into TKey by
 * SiCGuiElementKeyConverter.FromString. A TKey value is then passed to the TPosKey constructor
 * that takes that single value. Any other input, including a string that does not become a TKey,
 * falls back to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.StepMenu
{
    public class SiCPositionGuiKeyConverter<TKey, TPosKey> : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(String) || typeof(TKey).IsAssignableFrom(sourceType))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is String)
            {
                value = SiCGuiElementKeyConverter.FromString((String)value, typeof(TKey), culture);
            }

            if (value is TKey)
            {
                // TPosKey needs a constructor taking one TKey argument, or
                // Activator.CreateInstance throws.
                return Activator.CreateInstance(typeof(TPosKey), new Object[] { value });
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
