/*
 * Supplies sort strings for a machine type column of SiCStackJobInfoViewModel rows by converting
 * each row's MillDeviceType with SiCDeviceToResourceConverterExtension, so rows order by the text
 * that converter yields.
 */
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;

namespace SiCommonGUI.Helpers
{
    public class SiCStackMachineTypeColumnComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] retVal=new string[2];

            // Initialize all the members to avoid NullPointerExceptions
            if (x == null | y == null)
            {
                return retVal;
            }

            SiCStackJobInfoViewModel objX = x as SiCStackJobInfoViewModel;
            SiCStackJobInfoViewModel objY = y as SiCStackJobInfoViewModel;

            // Both rows must be SiCStackJobInfoViewModel; otherwise two nulls are returned.
            if (objX == null | objY == null)
            {
                return retVal;
            }

            SiCDeviceToResourceConverterExtension converter = new SiCDeviceToResourceConverterExtension();

            // A converter result that is not a string becomes null, and Compare then treats the
            // pair as equal.
            retVal[0] = converter.Convert(objX.MillDeviceType, null, null, CultureInfo.CurrentCulture) as string;
            retVal[1] = converter.Convert(objY.MillDeviceType, null, null, CultureInfo.CurrentCulture) as string; 
            
            return retVal;
        }
    }
}
