/*
 * Sorts list rows with a natural alphanumeric order. Subclasses implement GetSourceStrings to pull
 * one string from each row, usually through SortMemberPath. Compare then walks both strings in
 * runs of digits or non-digits and compares run by run: two digit runs that parse as long are
 * compared numerically, and other runs with string.CompareTo. The first non-zero result decides
 * the order, and it is negated for a descending sort. Rows that are both SiCCAMBlankInfoViewModel
 * are ordered by IsRecommended before any text is compared.
 */
using SiCommonGUI.Controls.SelectionList.Stack;
using FenraNo;
using System;
using System.Collections;
using System.ComponentModel;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Sort every alphabetical around the number as a numeric sort.
    /// </summary>
    public abstract class SiCCustomColumnAlphanumComparator : SiICustomColumnComparer, IComparer
    {
        #region Methods

        public bool UseOnlyStringCompare { get; set; }
        public ListSortDirection SortDirection { get; set; }
        public string SortMemberPath { get; set; }
        public bool IsNewElement { get; set; }

        /// <summary>
        /// Compares block by block.
        ///
        /// >0 means, that the first given block is more.
        /// </summary>
        /// <param name="x">First value.</param>
        /// <param name="y">The value to compare to the first.</param>
        /// <returns>Compare result</returns>
        public int Compare(object x, object y)
        {
            // While IsNewElement is set, every pair returns -1 before anything else is checked,
            // whatever the arguments or the sort direction.
            if (IsNewElement)
            {
                return -1;
            }
            SiCCAMBlankInfoViewModel xAsBilvm = x as SiCCAMBlankInfoViewModel;
            SiCCAMBlankInfoViewModel yAsBilvm = y as SiCCAMBlankInfoViewModel;

            if (xAsBilvm != null && yAsBilvm != null)
            {
                // Recommended rows come first. This result is returned before the direction check,
                // so they stay on top in a descending sort as well.
                if (yAsBilvm.IsRecommended != xAsBilvm.IsRecommended)
                {
                    return xAsBilvm.IsRecommended ? -1 : 1;
                }
            }

            string[] sourceStrings = GetSourceStrings(x, y);
            string sX = sourceStrings[0];
            string sY = sourceStrings[1];
            // Subclasses return a two-element array of nulls when a row cannot be read, so such a
            // pair counts as equal.
            if (sX == null || sY == null)
            {
                return 0;
            }

            int length = sX.Length;
            int lengthY = sY.Length;
            int numberAmountOfCharacter = 0;

            int numAmountOfCharacterY = 0;

            // Each string has its own cursor because matching runs can differ in length, as with
            // "9" against "10". The loop stops as soon as either string runs out.
            while (numberAmountOfCharacter < length && numAmountOfCharacterY < lengthY)
            {
                char char1 = sX[numberAmountOfCharacter];
                char char2 = sY[numAmountOfCharacterY];

                // Each buffer is as long as its whole string, so even a run that spans the full
                // string fits.
                char[] numberCharArr1 = new char[length];
                int positionOffset1 = 0;

                char[] numberCharArr2 = new char[lengthY];
                int positionOffset2 = 0;

                // The do-while always takes at least one character, then goes on while each next
                // character has the same digit-or-not kind as the first character of the run.
                do
                {
                    numberCharArr1[positionOffset1++] = char1;
                    numberAmountOfCharacter++;
                    if (numberAmountOfCharacter >= length)
                    {
                        break;
                    }
                    char1 = sX[numberAmountOfCharacter];
                }
                while (char.IsDigit(char1) == char.IsDigit(numberCharArr1[0]));

                do
                {
                    numberCharArr2[positionOffset2++] = char2;
                    numAmountOfCharacterY++;
                    if (numAmountOfCharacterY >= lengthY)
                    {
                        break;
                    }
                    char2 = sY[numAmountOfCharacterY];
                }
                while (char.IsDigit(char2) == char.IsDigit(numberCharArr2[0]));

                string str1 = new string(numberCharArr1);
                string str2 = new string(numberCharArr2);
                int comparerResult;
                long iTemp1 = 0;
                long iTemp2 = 0;
                bool bParsedResult1 = false;
                bool bParsedResult2 = false;
                // A numeric parse is tried only when both runs start with a digit and string-only
                // mode is off.
                if (!UseOnlyStringCompare && char.IsDigit(numberCharArr1[0]) && char.IsDigit(numberCharArr2[0]))
                {
                    bParsedResult1 = long.TryParse(str1, out iTemp1);
                    bParsedResult2 = long.TryParse(str2, out iTemp2);
                }

                // If either parse fails, for example because a run is too long for a long, the
                // code falls through to a string comparison.
                if (bParsedResult1 && bParsedResult2)
                {
                    comparerResult = iTemp1.CompareTo(iTemp2);
                }
                else if (UseOnlyStringCompare)
                {
                    // In string-only mode the whole source strings are compared, so the first pass
                    // through the loop already returns unless the two strings compare as equal.
                    comparerResult = sX.CompareTo(sY);
                }
                else
                {
                    comparerResult = str1.CompareTo(str2);
                }

                if (comparerResult != 0)
                {
                    // use rule
                    if (SortDirection == ListSortDirection.Descending)
                    {
                        // The descending direction is applied only here and at the final length
                        // check, so numeric and text results are both reversed the same way.
                        return comparerResult * -1;
                    }
                    return comparerResult;
                }
            }

            // When every compared run is equal, the shorter string sorts first. For "A1" against
            // "A1B" the loop ends once "A1" is used up, and 2 - 3 gives -1 in ascending order or 1
            // in descending order.
            return SortDirection == ListSortDirection.Descending ? (length - lengthY) * -1 : length - lengthY;
        }

        /// <summary>
        /// Get the source strings to compare.
        /// </summary>
        /// <param name="objX">First object.</param>
        /// <param name="objY">Second object.</param>
        /// <returns>Source string array based on the selected member.</returns>
        protected abstract string[] GetSourceStrings(object objX, object objY);
        #endregion Methods
    }
}
