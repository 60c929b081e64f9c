/*
 * Supplies sort strings for a tooth number column of SiCStackJobInfoViewModel rows, running each
 * row's ToothNumber and UpperJaw through the tooth number multi-value converter and sorting by the
 * text it returns.
 */
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.ViewModel.Data;
using System.Globalization;
using System.Windows;

namespace SiCommonGUI.Helpers
{
    public class SiCStackJobInfoToothNumberColmunComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] returnData = new string[2];

            // Initialize all the members to avoid NullPointerExceptions
            if (x == null | y == null)
            {
                return returnData;
            }

            SiCStackJobInfoViewModel objX = x as SiCStackJobInfoViewModel;
            SiCStackJobInfoViewModel objY = y as SiCStackJobInfoViewModel;

            if (objX == null | objY == null)
            {
                return returnData;
            }

            SiCToothNumberOrModelForActualOdontogramMulitConverter converter = new SiCToothNumberOrModelForActualOdontogramMulitConverter();

            // The converter receives ToothNumber at index 0 and UpperJaw at index 1.
            object[] value = { objX.ToothNumber, objX.UpperJaw };
            // A result that is not a string becomes null through as, and Compare then treats the
            // pair as equal.
            returnData[0] = converter.Convert(value, null, null, CultureInfo.CurrentCulture) as string;

            value = new object[] { objY.ToothNumber, objY.UpperJaw };
            returnData[1] = converter.Convert(value, null, null, CultureInfo.CurrentCulture) as string;

            return returnData;
        }
    }
}
