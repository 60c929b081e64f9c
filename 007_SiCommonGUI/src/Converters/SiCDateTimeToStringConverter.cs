using System;
using System.Globalization;
using System.Windows.Data;

namespace SiCommonGUI.Converters
{
	[ValueConversion(typeof(DateTime), typeof(string))]
	public class SiCDateTimeToStringConverter : IValueConverter
	{
		/// <summary>
		/// Writes a date, or a string holding one, in the short date pattern of the given culture
		/// (the current culture when none is given). Anything else comes back as its text.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			culture = culture ?? CultureInfo.CurrentCulture;
			DateTime date;
			if (value is DateTime)
			{
				date = (DateTime)value;
			}
			else if (value == null || !DateTime.TryParse(value.ToString(), culture, DateTimeStyles.None, out date))
			{
				return value == null ? string.Empty : value.ToString();
			}

			return date.ToString("d", culture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			DateTime date;
			if (value != null && DateTime.TryParseExact(value.ToString(), "d", culture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
			{
				return date;
			}

			return null;
		}
	}
}
