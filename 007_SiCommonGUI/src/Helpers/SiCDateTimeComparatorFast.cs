/*
 * Sorts date-time values held as strings after resolving them through GetSourceObjects. Each is
 * parsed first with the current culture's short date and long time pattern and, failing that, with
 * a list of fixed formats. A string that parses under neither, or a value that is not a string,
 * becomes DateTime.MinValue. Such values therefore sort before every real date in ascending order.
 */
using System;
using System.Globalization;

namespace SiCommonGUI.Helpers
{
    public class SiCDateTimeComparatorFast : SiCComparatorSourceBase
    {
        public override int Compare(object arg1, object arg2)
        {
            var sourceObjects = GetSourceObjects(arg1, arg2);
            var x = sourceObjects[0];
            var y = sourceObjects[1];
            var sVal = x as string;
            string sVal2 = y as string;
            // Null on either side makes the pair equal.
            if ((x == null) || (y == null))
                return 0;

            if (!TryConvertByCurrDateTimeFormat(sVal, out var date1))
            {
                TryConvertFallback(sVal, out date1);
            }

            if (!TryConvertByCurrDateTimeFormat(sVal2, out var date2))
            {
                TryConvertFallback(sVal2, out date2);
            }

            if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
            {
                return date1.CompareTo(date2) * -1;
            }

            return date1.CompareTo(date2);
        }

        private bool TryConvertByCurrDateTimeFormat(string dateString, out DateTime dateTime)
        {
            var currDateTimeFormat = DateTimeFormatInfo.CurrentInfo;
            var shortDatePattern = currDateTimeFormat.ShortDatePattern;
            var longTimePattern = currDateTimeFormat.LongTimePattern;
            // Patterns dd.MM.yyyy and HH:mm:ss combine to "dd.MM.yyyy HH:mm:ss", so only text with
            // both date and time matches here; the null provider means the current culture.
            var currDateTimePattern = shortDatePattern + " " + longTimePattern;
            return DateTime.TryParseExact(dateString, currDateTimePattern, null, DateTimeStyles.None, out dateTime);
        }

        private bool TryConvertFallback(string dateString, out DateTime dateTime)
        {
            if (dateString == null)
            {
                dateTime = DateTime.MinValue;
                return false;
            }

            // Separators are stripped so that dotted and colon-separated text reduces to pure
            // digits for the compact formats; hyphens stay, which the yyyy-MM-dd entry relies on.
            dateString = dateString.Replace(".", string.Empty);
            dateString = dateString.Replace(":", string.Empty);
            dateString = dateString.Replace(" ", string.Empty);
            // Formats are tried in order, so eight digits are read year-first: when the middle two
            // digits exceed 12 the yyyyMMdd attempt fails and ddMMyyyy is tried next.
            var dateFormats = new string[]
            {
                "yyyyMMdd", // Backup Time
                "ddMMyyyyHHmmss", // SG1000
                "yyyyMMddHHmmss",
                "ddMMyyyy",
                "yyyy-MM-dd",
                CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern

            };
            return DateTime.TryParseExact(dateString, dateFormats, null, DateTimeStyles.None, out dateTime);
        }
    }
}
