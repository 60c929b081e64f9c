using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.CustomControls.ToothSelector;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.CustomControls.ToothSelector.Model;
using FenraNo.Manager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Helper class for restoration information
    /// </summary>
    public static class SiCRestorationHelper
    {
        // CEREC 4.9 - Ignore intrasession spaces for sorting algorithm.
        private static readonly bool IsCerecMode = SiCToothSelectorController.ToothSelectorDisplayMode == SiEToothSelectorDisplayMode.Cerec;
        /// <summary>
        /// Shared by every caller and reassigned at the start of each call to the int overload, so
        /// it always holds the comparer chosen by the most recent call.
        /// </summary>
        private static IComparer<int> _comparer = default;

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'
        /// </summary>
        /// <param name="toothNumbers">Unsorted array with tooth numbers</param>
        /// <param name="separatorString"></param>
        /// <returns>Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only. If more than one number is given, the string will contain the lowest number +
        /// '-' + highest number.</returns>
        public static string GetToothNumbersDisplayText(IEnumerable<int> toothNumbers, string separatorString = " - ")
        {
            // CEREC 4.9 - Ignore intersession spaces for sorting algorithm.
            if (IsCerecMode)
                _comparer = new SiCToothSorter();
            else
                _comparer = new SiCToothComparer();

            if (toothNumbers == null)
            {
                throw new ArgumentNullException(nameof(toothNumbers));
            }
            // Empty input gives an empty string, and so does any input for which no branch below
            // produces text.
            string result = string.Empty;
            if (toothNumbers.Any())
            {
                // Any() and Count() each enumerate the sequence. The other overloads pass lazy
                // projections, so their conversions run again on every pass.
                int toothCount = toothNumbers.Count();
                // Count includes duplicates, so { 14, 14 } takes the range branch, not the
                // single-number branch.
                if (toothCount == 1)
                {
                    int teethNumber = toothNumbers.First();
                    // A single tooth is shown in the numbering of the active odontogram, not as
                    // the raw number.
                    if (SiCOdontogramManager.IsTooth(teethNumber))
                    {
                        return (SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)teethNumber)).ToString();
                    }
                    // 0 and 1 are shown as the translated upper- and lower-jaw abbreviations. Any
                    // other single value that is not a tooth falls through and returns an empty
                    // string.
                    if (teethNumber == 0)
                    {
                        return SiCLanguageManager.TranslateString("IDS_CD_UpperJawAbbreviation");
                    }
                    if (teethNumber == 1)
                    {
                        return SiCLanguageManager.TranslateString("IDS_CD_LowerJawAbbreviation");
                    }
                }
                else
                {
                    // CEREC 4.9 - Ignore intrasession spaces for sorting algorithm.
                    if (IsCerecMode)
                        ((SiCToothSorter)_comparer).IsMultiQuadrant = (toothNumbers.Any(number => Regex.IsMatch(number.ToString(), "^[1][1-8]$")) && 
                                                                       toothNumbers.Any(number => Regex.IsMatch(number.ToString(), "^[2][1-8]$"))) ||
                                                                      (toothNumbers.Any(number => Regex.IsMatch(number.ToString(), "^[3][1-8]$")) && 
                                                                       toothNumbers.Any(number => Regex.IsMatch(number.ToString(), "^[4][1-8]$")));

                    // The bounds start at the int extremes so the first positive number replaces
                    // both. Lowest and highest are decided by _comparer, not by numeric <. When
                    // the sorter is used, IsMultiQuadrant must already be set before these
                    // comparisons.
                    int lowestToothNumber = int.MaxValue;
                    int highestToothNumber = int.MinValue;
                    foreach (int teethNumber2 in toothNumbers)
                    {
                        // Zero and negative numbers are ignored when the bounds are found.
                        if (teethNumber2 > 0)
                        {
                            var firstIsSmaller = (_comparer.Compare(teethNumber2, lowestToothNumber) < 0);
                            var firstIsBigger = (_comparer.Compare(teethNumber2, highestToothNumber) > 0);
                            if (firstIsSmaller)
                            {
                                lowestToothNumber = teethNumber2;
                            }
                            if (firstIsBigger)
                            {
                                highestToothNumber = teethNumber2;
                            }
                        }
                    }
                    // If no positive number was seen, the bounds keep their start values. In that
                    // case, or when either bound is not a tooth, the result stays empty.
                    if (SiCOdontogramManager.IsTooth(lowestToothNumber) && SiCOdontogramManager.IsTooth(highestToothNumber))
                    {
                        result = string.Format(
                            $"{SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)lowestToothNumber)}{separatorString}{SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((uint)highestToothNumber)}");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'
        /// </summary>
        /// <param name="toothNumbers">Unsorted array with tooth numbers</param>
        /// <returns>
        /// Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only.
        /// If more than one number is given, the string will contain the lowest number + '-' + highest number.
        /// </returns>
        public static string GetToothNumbersDisplayText(IEnumerable<uint> toothNumbers)
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException(nameof(toothNumbers));
            }

            // Convert.ToInt32 throws OverflowException for a uint above int.MaxValue. The
            // projection is lazy, so this is raised inside the core method when it enumerates.
            IEnumerable<int> intNumbers = toothNumbers.Select(uintNumber => Convert.ToInt32(uintNumber));
            return GetToothNumbersDisplayText(intNumbers, " - ");
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'
        /// </summary>
        /// <param name="toothNumbers">Unsorted array with tooth numbers</param>
        /// <returns>
        /// Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only.
        /// If more than one number is given, the string will contain the lowest number + '-' + highest number.
        /// </returns>
        public static string GetToothNumbersDisplayText(IEnumerable<string> toothNumbers)
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException(nameof(toothNumbers));
            }

            // Convert.ToInt32 turns a null string into 0 and throws FormatException for
            // non-numeric text.
            IEnumerable<int> intNumbers = toothNumbers.Select(str => Convert.ToInt32(str));
            return GetToothNumbersDisplayText(intNumbers, " - ");
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'
        /// </summary>
        /// <param name="toothNumbers">Unsorted array with tooth numbers</param>
        /// <returns>
        /// Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only.
        /// If more than one number is given, the string will contain the lowest number + '-' + highest number.
        /// </returns>
        public static string GetToothNumbersDisplayText(IEnumerable<object> toothNumbers)
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException(nameof(toothNumbers));
            }

            // A null object becomes 0. Any IConvertible is accepted, for example a boxed uint or a
            // numeric string.
            IEnumerable<int> intNumbers = toothNumbers.Select(obj => Convert.ToInt32(obj));
            return GetToothNumbersDisplayText(intNumbers, " - ");
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'
        /// </summary>
        /// <param name="toothNumber">Tooth number (devided from the Odontogram object, no 1-48)</param>
        /// <returns>Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only. If more than one number is given, the string will contain the lowest number +
        /// '-' + highest number.</returns>
        public static string GetToothNumberDisplayText(int toothNumber)
        {
            // The result follows the single-number rules of the core method: a tooth number, a jaw
            // abbreviation for 0 or 1, otherwise an empty string.
            return GetToothNumbersDisplayText(new int[] { toothNumber });
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'
        /// </summary>
        /// <param name="toothNumber">Tooth number (devided from the Odontogram object, no 1-48)</param>
        /// <returns>Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only. If more than one number is given, the string will contain the lowest number +
        /// '-' + highest number.</returns>
        public static string GetToothNumberDisplayText(uint toothNumber)
        {
            // Passes through the uint overload, so values above int.MaxValue throw
            // OverflowException there.
            return GetToothNumbersDisplayText(new uint[] { toothNumber });
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'.
        /// </summary>
        /// <param name="toothNumber">Tooth number (devided from the Odontogram object, no 1-48) as a string.</param>
        /// <returns>Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only. If more than one number is given, the string will contain the lowest number +
        /// '-' + highest number.</returns>
        public static string GetToothNumberDisplayText(string toothNumber)
        {
            return GetToothNumbersDisplayText(new string[] { toothNumber });
        }

        /// <summary>
        /// This function sort numbers and connect the smallest number with the biggest number with '-'.
        /// Example: 26 14 17 22 36 Result = '14-36'.
        /// </summary>
        /// <param name="toothNumber">Tooth number (devided from the Odontogram object, no 1-48) as a object.</param>
        /// <returns>Display text, required fore example for ordering process in the ordering dialog.
        /// If one tooth number is given the result will be this number only. If more than one number is given, the string will contain the lowest number +
        /// '-' + highest number.</returns>
        public static string GetToothNumberDisplayText(object toothNumber)
        {
            return GetToothNumbersDisplayText(new object[] { toothNumber });
        }
    }
}
