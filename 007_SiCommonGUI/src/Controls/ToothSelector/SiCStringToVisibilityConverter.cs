/*
 * Maps a bound string to visibility for one-way bindings. A null or empty string, or any
 * non-string value, gives Collapsed, and every other string gives Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SiCommonGUI.Controls.ToothSelector
{
	[ValueConversion(typeof(string), typeof(Visibility))]
    internal sealed class SiCStringToVisibilityConverter : MarkupExtension, IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			String stringValue = value as String;

			return String.IsNullOrEmpty(stringValue) ? Visibility.Collapsed : Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returning itself lets XAML use the converter inline as a markup extension without
		/// declaring it as a resource.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
