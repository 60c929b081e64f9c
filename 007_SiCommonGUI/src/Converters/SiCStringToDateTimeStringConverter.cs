/*
 * Converts a compact "yyyyMMdd-HHmm" stamp string into the current thread culture's full
 * date/short time ("f") text for display, and converts that text back into the stamp. Both
 * directions use Thread.CurrentThread.CurrentCulture and ignore the culture argument that WPF
 * passes in.
 */
using System;
using System.Threading;
using System.Windows.Data;
using System.Globalization;

namespace SiCommonGUI.Converters
{
	[ValueConversion(typeof(string), typeof(string))]
	public class SiCStringToDateTimeStringConverter : IValueConverter
	{
		#region IValueConverter メンバ

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if( value != null )
			{
				CultureInfo ci = Thread.CurrentThread.CurrentCulture;
				DateTime date;

				// Null, or any string not exactly in the stamp pattern, yields null.
				if (DateTime.TryParseExact(value.ToString(), "yyyyMMdd-HHmm", ci, DateTimeStyles.None, out date))
				{
					return string.Format(ci, "{0:f}", date);
				}
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			DateTime date;
			string str = value.ToString();
			// Parses with the thread culture's "f" pattern, matching what Convert produces.
			if (!DateTime.TryParseExact(str, "f", Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out date))
			{
				// 値の変換に失敗したら
				return null;
			}

			// Zero-pads each field, so hour 9 and minute 5 become "0905" after the dash.
			return string.Format("{0:D4}{1:D2}{2:D2}-{3:D2}{4:D2}", date.Year, date.Month, date.Day, date.Hour, date.Minute);
		}

		#endregion
	}
}
