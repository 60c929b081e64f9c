/*
 * Orders two row values by the dates and times they hold rather than by their text. Compare gets
 * the values through GetSourceObjects and parses each with the current culture's short date plus
 * long time pattern. If that fails, it tries a fallback set of digit-only patterns. It then
 * compares the two DateTime values and negates the result for descending order. A null or
 * unparseable side makes the pair compare as equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FenraNo.Data;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Comparer implementation to sort date string
    /// </summary>
    public class SiCDateTimeComparatorFast : SiCComparatorSourceBase
    {
        public override int Compare(object arg1, object arg2)
        {
            object[] objs = GetSourceObjects(arg1, arg2);

            object o1 = objs[0];
            object o2 = objs[1];

            string s1 = o1 as string;
            string s2 = o2 as string;

            // A null side compares equal. A value that is not a string gives a null string, which
            // both parsers reject, so that pair also returns 0.
            if (o1 == null || o2 == null)
                return 0;

            var success = TryConvertByCurrDateTimeFormat(s1, out var dateTime1);

            if (!success)
            {
                success = TryConvertFallback(s1, out dateTime1);
            }

            if (!success)
                return 0;

            success = TryConvertByCurrDateTimeFormat(s2, out var dateTime2);

            if (!success)
            {
                success = TryConvertFallback(s2, out dateTime2);
            }

            if (!success)
                return 0;

            if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
            {
                return dateTime1.CompareTo(dateTime2) * -1;
            }
            return dateTime1.CompareTo(dateTime2);
        }

        private bool TryConvertByCurrDateTimeFormat(string dateString, out DateTime dateTime)
        {
            // Example: a culture with short date dd.MM.yyyy and long time HH:mm:ss gives the full
            // pattern dd.MM.yyyy HH:mm:ss. A date-only value fails this exact match and goes to
            // the fallback.
            var shortDatePattern = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            var longTimePattern = DateTimeFormatInfo.CurrentInfo.LongTimePattern;

            string fullPattern = shortDatePattern + " " + longTimePattern;

            // A null format provider makes TryParseExact use the current culture.
            var success = DateTime.TryParseExact(dateString, fullPattern, null, DateTimeStyles.None, out dateTime);

            return success;
        }

        private bool TryConvertFallback(string dateString, out DateTime dateTime)
        {
            if (dateString == null)
            {
                dateTime = DateTime.MinValue;
                return false;
            }

            // Removing dots, colons and spaces turns dd.MM.yyyy HH:mm:ss text into a 14-digit
            // ddMMyyyyHHmmss string, and dd.MM.yyyy text into ddMMyyyy, so the digit-only patterns
            // below can match.
            dateString = dateString.Replace(".", string.Empty);
            dateString = dateString.Replace(":", string.Empty);
            dateString = dateString.Replace(" ", string.Empty);

            string[] patterns = new string[] {"yyyyMMdd", "ddMMyyyyHHmmss", "yyyyMMddHHmmss", "ddMMyyyy",
                CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern};

            // Succeeds if any pattern in the array matches exactly; the culture's short date
            // pattern is tried against the already stripped text.
            var success = DateTime.TryParseExact(dateString, patterns, null, DateTimeStyles.None, out dateTime);

            return success;
        }
    }
}
