/*
 * Works as a XAML markup extension that returns itself, so it can be written inline as a binding's
 * converter; true maps to Visible, anything else to Hidden or Collapsed by Mode, and back only
 * Visible gives true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Converter
{
    /// <summary>
    /// Converts a bool into a visibility, and back, in the given mode.
    /// </summary>
    public class SiCUniversalVisibilityConverterExtension : MarkupExtension, IValueConverter
    {
        public SiCUniversalVisibilityConverterExtension(VisibilityConverterMode mode)
        {
            Mode = mode;
        }

        public VisibilityConverterMode Mode { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool visible && visible)
            {
                return Visibility.Visible;
            }
            // Only eHiddenIfFalse gives Hidden; every other mode collapses, so false or null under
            // eCheckedIsTrueElseFalse gives Collapsed.
            return Mode == VisibilityConverterMode.eHiddenIfFalse ? Visibility.Hidden : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility visibility && visibility == Visibility.Visible;
        }
    }
}
