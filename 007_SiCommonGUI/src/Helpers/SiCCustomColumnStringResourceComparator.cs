/*
 * Supplies localized display texts as the sort keys for a custom column. Each row's SortMemberPath
 * property value is turned into a resource key and translated through SiCLanguageManager.
 */
using System.Windows;
using System.Windows.Controls;
using FenraNo.Manager;

namespace SiCommonGUI.Helpers
{
    public class SiCCustomColumnStringResourceComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            var sourceStrings = new string[] { null, null };
            // A null row on either side leaves both keys null.
            if (x == null || y == null)
                return sourceStrings;
            // The property is looked up on each operand's own type, so the two rows need not share
            // a type.
            var propertyInfo = x.GetType().GetProperty(SortMemberPath);
            if (propertyInfo != null)
            {
                var valX = propertyInfo.GetValue(x, null);
                if (valX != null)
                {
                    // A property value of Active becomes the key "IDS_Active"; a null value leaves
                    // that side's key null.
                    var ids = $"IDS_{valX}";
                    sourceStrings[0] = SiCLanguageManager.TranslateString(ids, "");
                }
            }

            propertyInfo = y.GetType().GetProperty(SortMemberPath);
            if (propertyInfo != null)
            {
                var valY = propertyInfo.GetValue(y, null);
                if (valY != null)
                {
                    var ids = $"IDS_{valY}";
                    sourceStrings[1] = SiCLanguageManager.TranslateString(ids, "");
                }
            }

            return sourceStrings;
        }
    }
}
