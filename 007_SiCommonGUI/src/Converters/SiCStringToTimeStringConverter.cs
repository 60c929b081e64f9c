/*
 * Shows a four-digit "HHmm" time string as "HH:mm", and turns edited "HH:mm" text back into the
 * four-digit form.
 */
using System;
using System.Threading;
using System.Windows.Data;
using System.Globalization;

namespace SiCommonGUI.Converters
{
	[ValueConversion(typeof(string), typeof(string))]
	public class SiCStringToTimeStringConverter : IValueConverter
	{
		#region IValueConverter メンバ

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if( value != null )
			{
				CultureInfo ci = Thread.CurrentThread.CurrentCulture;
				DateTime date;

				if(DateTime.TryParseExact(value.ToString(), "HHmm", ci, DateTimeStyles.None, out date))
				{
					return string.Format("{0:D2}:{1:D2}", date.Hour, date.Minute);
				}
			}

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string str = value.ToString();

			// Only five-character input is accepted, and the middle character is never checked, so
			// "09.30" is handled the same as "09:30".
			if (str.Length != 5)
			{
				return null;
			}

			string subH = str.Substring(0, 2);
			string subM = str.Substring(3, 2);

			// A non-numeric part makes ToInt32 throw, and the catch turns that into null.
			try
			{
				int h = System.Convert.ToInt32(subH);
				int m = System.Convert.ToInt32(subM);

				if (h < 0 || h > 24 || m < 0 || m > 60)
				{
					// 値の変換に失敗したら
					return null;
				}
			}
			catch
			{
				return null;
			}

			// Returns the original digit text, so "09:30" becomes "0930".
			return subH + subM;
		}

		#endregion
	}
}
