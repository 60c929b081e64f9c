using System;
using System.Collections.Generic;
using System.Linq;
using SiCommonGUI.Managers;
using FenraNo.CustomControls.ToothSelector.Comparer;
using FenraNo.Manager;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Helper to simplify the data used by restoration workflows and windows
    /// </summary>
    public static class SiCRestorationHelper
    {
        /// <summary>
        /// Returns the tooth numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumbers">List of tooth numbers</param>
        /// <param name="separatorString">String used to separate several tooth numbers</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumbersDisplayText(IEnumerable<Int32> toothNumbers, String separatorString = " - ")
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException("toothNumbers");
            }

            // default to empty string
            String resultText = String.Empty;

            // something to search ?
            if (toothNumbers.Any())
            {
                // Count() enumerates the sequence again after Any(). A lazy Select from the
                // overloads converts each element again, so a bad element throws here.
                Int32 numToothNumbers = toothNumbers.Count();
                if (numToothNumbers == 1)
                {
                    // one item only disable extraction and return valid string if applicable
                    Int32 uniqueToothNumber = toothNumbers.First();
                    // A single entry is a tooth or a jaw code, where 0 is upper jaw and 1 is lower
                    // jaw. Anything else gives an empty string.
                    if (SiCOdontogramManager.IsTooth(uniqueToothNumber))
                    {
                        return SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((UInt32)uniqueToothNumber).ToString();
                    }
                    else if (uniqueToothNumber == 0)
                    {
                        // upper jaw abbreviation
                        return SiCLanguageManager.TranslateString("IDS_CD_UpperJawAbbreviation", "");
                    }
                    else if (uniqueToothNumber == 1)
                    {
                        // lower jaw abbreviation
                        return SiCLanguageManager.TranslateString("IDS_CD_LowerJawAbbreviation", "");
                    }
                }
                else
                {
                    // settings for minimum and maximum
                    Int32 minTooth = Int32.MaxValue;
                    // These sentinels stay in place when no entry is above 0. They fail IsTooth,
                    // so the result is empty.
                    Int32 maxTooth = Int32.MinValue;

                    SiCToothComparer toothComparer = new SiCToothComparer();
                    foreach (Int32 toothNumber in toothNumbers)
                    {
                        // check tooth is in tooth range, jaw not allowed
                        if (toothNumber > 0)
                        {
                            // find min and max tooth from given list with the help of Nova standard tooth comparer
                            Boolean isNewMinTooth = toothComparer.Compare(toothNumber, minTooth) < 0;
                            // Ordering follows the tooth comparer, not numeric order, so the ends
                            // are the first and last teeth in its order.
                            Boolean isNewMaxTooth = toothComparer.Compare(toothNumber, maxTooth) > 0;
                            if (isNewMinTooth)
                            {
                                minTooth = toothNumber;
                            }

                            if (isNewMaxTooth)
                            {
                                maxTooth = toothNumber;
                            }
                        }
                    }

                    // enabled if both numbers specified
                    if (SiCOdontogramManager.IsTooth(minTooth) && SiCOdontogramManager.IsTooth(maxTooth))
                    {
                        // the number is allowed to be displayed on UI
                        resultText = String.Format("{1}{0}{2}", separatorString, SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((UInt32)minTooth), SiCOdontogramManager.Instance.GetToothNoForActualOdontogram((UInt32)maxTooth));
                    }
                }
            }

            // return the result text
            return resultText;
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumbers">List of tooth numbers</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumbersDisplayText(IEnumerable<UInt32> toothNumbers)
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException("toothNumbers");
            }

            // Convert.ToInt32 throws OverflowException for values above Int32.MaxValue.
            IEnumerable<Int32> intToothNumbers = toothNumbers.Select((uint uintNumber) => { return Convert.ToInt32(uintNumber); });

            // pass on to service extension
            return GetToothNumbersDisplayText(intToothNumbers);
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumbers">List of tooth numbers</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumbersDisplayText(IEnumerable<String> toothNumbers)
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException("toothNumbers");
            }

            // A null string converts to 0, which means upper jaw. Non-numeric text throws
            // FormatException.
            IEnumerable<Int32> intToothNumbers = toothNumbers.Select((string str) => { return Convert.ToInt32(str); });

            // pass on to service extension
            return GetToothNumbersDisplayText(intToothNumbers);
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumbers">List of tooth numbers</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumbersDisplayText(IEnumerable<Object> toothNumbers)
        {
            if (toothNumbers == null)
            {
                throw new ArgumentNullException("toothNumbers");
            }

            // A null object converts to 0, which means upper jaw.
            IEnumerable<Int32> intToothNumbers = toothNumbers.Select((obj) => { return Convert.ToInt32(obj); });

            // pass on to service extension
            return GetToothNumbersDisplayText(intToothNumbers);
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumber">Tooth number</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumberDisplayText(Int32 toothNumber)
        {
            return GetToothNumbersDisplayText(new Int32[] { toothNumber }, " - ");
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumber">Tooth number</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumberDisplayText(UInt32 toothNumber)
        {
            return GetToothNumbersDisplayText(new UInt32[] { toothNumber });
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumber">Tooth number</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumberDisplayText(String toothNumber)
        {
            return GetToothNumbersDisplayText(new String[] { toothNumber });
        }

        /// <summary>
        /// Returns the Tooth Numbers seperated with the given separator or a shortcut for upper and lower jaw (complete restoration configuration)
        /// </summary>
        /// <param name="toothNumber">Tooth number</param>
        /// <returns>Text for UI to display tooth number or jaw specification</returns>
        public static String GetToothNumberDisplayText(Object toothNumber)
        {
            return GetToothNumbersDisplayText(new Object[] { toothNumber });
        }
    }
}
