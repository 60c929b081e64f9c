/*
 * Sorts a custom column by the translated text of its values rather than by their raw form. For
 * each row, GetSourceStrings reads the SortMemberPath property through reflection, prefixes the
 * value with IDS_ to form a resource key, translates it, and returns the two texts to the base
 * class.
 */
using FenraNo;
using FenraNo.Commands;
using FenraNo.Converter;
using FenraNo.Controls;
using FenraNo.Data;
using FenraNo.Helpers;
using FenraNo.Manager;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.Managers
{    
    public class SiCCustomColumnStringResourceComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] strings = new string[2];

            // If either row is null, both slots stay null.
            if (x == null | y == null)
                return strings;

            var pi = x.GetType().GetProperty(SortMemberPath);

            if (pi != null)
            {
                var value = pi.GetValue(x, null);

                if (value != null)
                {
                    // Example: a property value of Crown becomes the key IDS_Crown. A missing
                    // property or a null value leaves only that slot null.
                    strings[0] = SiCLanguageManager.TranslateString($"IDS_{value}");
                }
            }

            pi = y.GetType().GetProperty(SortMemberPath);

            if (pi != null)
            {
                var value = pi.GetValue(y, null);

                if (value != null)
                {
                    strings[1] = SiCLanguageManager.TranslateString($"IDS_{value}");
                }
            }

            return strings;
        }
    }
}
