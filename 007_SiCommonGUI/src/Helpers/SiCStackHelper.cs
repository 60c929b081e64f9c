/*
 * Formats a stack order entry as its description followed by its date on a new line, with the date
 * reformatted for the current culture; fields that are empty or hold the ignore marker are left
 * out.
 */
using System;
using System.Linq;
using System.Text;

using VelleVan.Consts;


namespace SiCommonGUI.Helpers
{
    class SiCStackHelper
    {
        public static string ShowStackInfo(SiSStackOrderInfo info)
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(info.m_sDescription) && !SiSStringTemplates.IsIgnore(info.m_sDescription))
            {
                sb.Append(info.m_sDescription);
            }

            if (!string.IsNullOrEmpty(info.m_sDate) && !SiSStringTemplates.IsIgnore(info.m_sDate))
            {
                // The line break is added even without a description before it, so a date-only
                // entry starts with an empty line.
                sb.AppendLine();
                sb.Append(CulturizeDate(info.m_sDate));
            }

            return sb.ToString();
        }

        private static string CulturizeDate(string date)
        {
            var converter = new Converters.SiCStringToDateStringConverter();
            return converter.Convert(date, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
        }
    }
}
