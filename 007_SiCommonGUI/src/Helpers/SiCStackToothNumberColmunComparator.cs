/*
 * Supplies the pair of strings that the alphanumeric column comparator base compares, converting
 * each stacked selection-list row's tooth number and jaw flag into display text through the
 * odontogram converter, so the tooth column sorts by its shown text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using System.Globalization;

namespace SiCommonGUI.Helpers
{
    public class SiCStackToothNumberColmunComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            var result = new string[2];

            // The single | evaluates both null checks, and if either item is null the array is
            // returned with both entries still null.
            if (x == null | y == null)
                return result;

            var first = x as SiCSelectionListItemAutoModel;
            var second = y as SiCSelectionListItemAutoModel;

            // Items that are not SiCSelectionListItemAutoModel get the same pair of nulls.
            if (first == null | second == null)
                return result;

            var converter = new SiCToothNumberOrModelForActualOdontogramMulitConverter();
            var data = first.Data;

            // The converter expects tooth number first and jaw flag second, and a result that is
            // not a string becomes null.
            object[] sourceValues = new object[] { data["ToothNumber"], data["UpperJaw"] };
            result[0] = converter.Convert(sourceValues, null, null, CultureInfo.CurrentCulture) as string; 
          
            data = second.Data;
            sourceValues = new object[] { data["ToothNumber"], data["UpperJaw"] };
            result[1] = converter.Convert(sourceValues, null, null, CultureInfo.CurrentCulture) as string;    

            return result;
        }
    }
}
