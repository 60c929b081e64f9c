/*
 * Supplies sort strings for a restoration type column of SiCStackJobInfoViewModel rows by
 * translating each row's StackRestorationType, prefixed with IDS_, through SiCLanguageManager, so
 * rows are ordered by the displayed text.
 */
using SiCommonGUI.ViewModel.Data;
using FenraNo.Manager;

namespace SiCommonGUI.Helpers
{
    internal class SiCStackJobInfoRestorationComperator : SiCCustomColumnAlphanumComparator
    {
        protected override string[] GetSourceStrings(object x, object y)
        {
            string[] retVal = new string[2];

            // Initialize all the members to avoid NullPointerExceptions
            if (x == null |
                y == null)
            {
                // Null rows or rows of another type give two nulls, which Compare treats as equal.
                return retVal;
            }

            // Both have to be SiCStackJobInfoViewModel
            SiCStackJobInfoViewModel objX = x as SiCStackJobInfoViewModel;
            SiCStackJobInfoViewModel objY = y as SiCStackJobInfoViewModel;

            if (objX == null |
                objY == null)
            {
                return retVal;
            }
            retVal[0] = SiCLanguageManager.TranslateString("IDS_" + objX.StackRestorationType,null);
            retVal[1] = SiCLanguageManager.TranslateString("IDS_" + objY.StackRestorationType,null);

            return retVal;
        }
    }
}
