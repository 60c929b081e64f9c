/*
 * Builds the patient label shown in the UI from name, external ID and date of birth. The struct
 * overload passes the patient's fields to the string overload. That overload picks a layout by
 * SiEDisplayType and, under the DentalModern control style, wraps the name part in <b>…</b> and
 * prefixes the birth date with "* ". The birth date is reformatted for the current thread culture
 * by SiCStringToDateStringConverter.
 */
using VelleVan.Consts;
using System;
using System.Linq;
using System.Text;
using S = System.Windows;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// helper for Patient related information
    /// </summary>
    public static class SiCPatientHelper
    {
        /// <summary>
        /// combines Patient name and date of birth to a single string for display on UI
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static string GetPatientInfoToDisplay(SiSPatient info)
        {
            var product = Managers.SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            return GetPatientInfoToDisplay(info.m_LastName, info.m_FirstName, info.m_DateOfBirth, info.m_ExtId, info.m_eDisplayType);
        }

        /// <summary>
        /// combines Patient name and date of birth to a single string for display on UI
        /// </summary>
        /// <param name="lastName"></param>
        /// <param name="firstName"></param>
        /// <param name="dateOfBirth"></param>
        /// <returns></returns>
        public static string GetPatientInfoToDisplay(string lastName, string firstName, string dateOfBirth, string extID, SiEDisplayType displayType = SiEDisplayType.Second)
        {
            StringBuilder output = new StringBuilder();

            FenraNo.EControlStyle controlStyle = FenraNo.SiCThemeSettings.CurrentControlStyle;

            if (controlStyle == FenraNo.EControlStyle.DentalModern)
            {
                // The opening tag is written first; each branch below closes it after the name
                // part.
                output.Append("<b>");
            }
            // With no name at all, the external ID is shown in its place; if that is empty too,
            // nothing is added here.
            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
            {
                if (!string.IsNullOrEmpty(extID))
                {
                    output.Append(extID);
                    
                    if (controlStyle == FenraNo.EControlStyle.DentalModern)
                    {
                        output.Append("</b>"); 
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(lastName))
                {
                    // The comma follows the last name even without a first name, e.g. a last name
                    // "L" alone gives "L,".
                    output.Append(lastName);
                    output.Append(",");
                }

                // First and All put the first name on the same line after a space, Second puts it
                // on its own line, and any other value shows only the last name.
                switch (displayType)
                {
                    case SiEDisplayType.First:
                    case SiEDisplayType.All:
                        if (!string.IsNullOrEmpty(firstName))
                        {
                            if (output.Length > 0) output.Append(" ");
                            output.Append(firstName);
                        }
                        if (controlStyle == FenraNo.EControlStyle.DentalModern)
                        {
                            output.Append("</b>"); 
                        }
                        break;
                    case SiEDisplayType.Second:
                        if (!string.IsNullOrEmpty(firstName))
                        {
                            output.AppendLine();
                            output.Append(firstName);
                        }
                        if (controlStyle == FenraNo.EControlStyle.DentalModern)
                        {
                            output.Append("</b>"); 
                        }
                        break;
                    default:
                        if (controlStyle == FenraNo.EControlStyle.DentalModern)
                        {
                            output.Append("</b>"); 
                        }
                        break;
                }

            }

            // The birth date is added on a new line only for Second and All, e.g. last "L", first
            // "F", Second and plain style give "L,", newline, "F", newline, date.
            if (displayType == SiEDisplayType.Second || displayType == SiEDisplayType.All)
            {
                if (!string.IsNullOrEmpty(dateOfBirth))
                {
                    output.AppendLine();
                    if (controlStyle == FenraNo.EControlStyle.DentalModern)
                    {
                        output.Append("* ");
                    }
                    output.Append(CulturizeDate(dateOfBirth));
                }
            }
            // remove openned but not closed '<b>'
            if (output.ToString() == "<b>")
            {
                output.Clear();
            }

            return output.ToString();
        }

        private static string CulturizeDate(string date)
        {
            var converter = new Converters.SiCStringToDateStringConverter();
            // Convert returns an object, and ToString turns it into the displayed text.
            return converter.Convert(date, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
        }
    }
}
