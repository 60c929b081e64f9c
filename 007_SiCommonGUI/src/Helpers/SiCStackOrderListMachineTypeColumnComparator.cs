/*
 * Supplies sort strings for a machine type column of SiCStackOrderInfoViewModel rows, passing each
 * row's MachineType through SiCDeviceToResourceConverterExtension, the same converter the job list
 * uses, so rows order by the converted text.
 */
using SiCommonGUI.Controls.SelectionList.Stack.Converter;
using SiCommonGUI.ViewModel.Data;
using System;
using System.Globalization;

namespace SiCommonGUI.Helpers
{
    public class SiCStackOrderListMachineTypeColumnComparator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] retVal = new string[2];
            // Initialize all the members to avoid NullPointerExceptions
            if (x == null |
                y == null)
            {
                return retVal;
            }

            // Both have to be SiCStackOrderInfoViewModel
            SiCStackOrderInfoViewModel objX = x as SiCStackOrderInfoViewModel;
            SiCStackOrderInfoViewModel objY = y as SiCStackOrderInfoViewModel;

            // Rows of another type give two nulls.
            if (objX == null |
                objY == null)
            {
                return retVal;
            }

            SiCDeviceToResourceConverterExtension converter = new SiCDeviceToResourceConverterExtension();

            // A non-string converter result gives null through as, and the pair then compares
            // equal in Compare.
            retVal[0] = converter.Convert(objX.MachineType, null, null, CultureInfo.CurrentCulture) as string;
            retVal[1] = converter.Convert(objY.MachineType, null, null, CultureInfo.CurrentCulture) as string;

            return retVal;
        }
    }
}
