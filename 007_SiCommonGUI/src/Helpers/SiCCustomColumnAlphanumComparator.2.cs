using FenraNo;
using System;
using System.Collections;
using System.ComponentModel;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Abstract parent class for custom column comparers which need special implementation to compare source strings
    /// </summary>
    public abstract class SiCCustomColumnAlphanumComparator : SiICustomColumnComparer, IComparer
    {
        /// <summary>
        /// UseOnlyStringCompare should be set to true if the compare shouldn't be an integer compare but an string compare
        /// </summary>
        public bool UseOnlyStringCompare { get; set; }

        #region ISiCustomColumnComparer implementation

        /// <summary>
        /// SortDirection has suggested sort direction (can be ascending, descending or none)
        /// </summary>
        public ListSortDirection SortDirection { get; set; }

        /// <summary>
        /// SortMemberPath has the path to use to get compare data
        /// </summary>
        public string SortMemberPath { get; set; }

        /// <summary>
        /// IsNewElement has true if this item comparer compares the new element which was added by the user directly in the grid
        /// The new element should sort always at the end
        /// </summary>
        public bool IsNewElement { get; set; }

        #endregion

        /// <summary>
        /// Do the comparision
        /// The custom comparer is only used to compare source strings so there is no need to return the sort direction because the built-in comparer does sorting
        /// </summary>
        /// <param name="x">Object to compare with y</param>
        /// <param name="y">Object to compare with x</param>
        /// <returns>0 if values are equal or  a value less than 0 if x is less than y or a value greater than 0 if if x is greater than y</returns>
        public int Compare(object x, object y)
        {
            // The new element should always be the last element
            // The sort direction here doesn't matter since the new element is the highest anyway
            if (IsNewElement)
            {
                // The direction is not applied here, so x always counts as smaller while this flag
                // is set.
                return -1;
            }
            
            // Get the source strings for sorting
            string[] strings = GetSourceStrings(x, y);

            // Extract the strings for comparing
            string stringX = strings[0];
            string stringY = strings[1];

            // A null on either side means there is nothing to compare, and 0 keeps the pair equal.
            if (stringX == null || stringY == null)
            {
                return 0;
            }

            // Calculate the strings lengths
            int lengthX = stringX.Length;
            int lengthY = stringY.Length;

            // Define indices
            int indexX = 0;
            int indexY = 0;

            // Both strings are walked in runs that are all digits or all non-digits, and the run
            // pairs are compared in turn. Example: "A10" against "A9" gives "A" = "A", then 10 > 9
            // as numbers, so "A10" sorts after "A9" although "1" < "9" as text.
            while (indexX < lengthX && indexY < lengthY)
            {
                char characterX = stringX[indexX];
                char characterY = stringY[indexY];

                // Define local variables
                char[] spaceX = new char[lengthX];
                char[] spaceY = new char[lengthY];

                int localIndexX = 0;
                int localIndexY = 0;

                // Try to find the next character which is different (number not number) in stringX
                do
                {
                    spaceX[localIndexX++] = characterX;
                    indexX++;

                    if (indexX >= lengthX) break;
                    characterX = stringX[indexX];
                }
                while (char.IsDigit(characterX) == char.IsDigit(spaceX[0]));

                // Try to find the next character which is different (number not number) in stringY
                do
                {
                    spaceY[localIndexY++] = characterY;
                    indexY++;

                    if (indexY >= lengthY) break;
                    characterY = stringY[indexY];
                }
                while (char.IsDigit(characterY) == char.IsDigit(spaceY[0]));

                // Create temporary strings from the current indices
                string temporaryStringX = new string(spaceX);
                string temporaryStringY = new string(spaceY);

                int comparisionResult;

                // If both temporary strings are digits sort it compared as numbers
                if (UseOnlyStringCompare == false && char.IsDigit(spaceX[0]) && char.IsDigit(spaceY[0]))
                {
                    // A digit run beyond the range of long makes long.Parse throw an
                    // OverflowException.
                    long thisNumericChunk = long.Parse(temporaryStringX);
                    long thatNumericChunk = long.Parse(temporaryStringY);
                    comparisionResult = thisNumericChunk.CompareTo(thatNumericChunk);
                }
                else if(UseOnlyStringCompare == true)
                {
                    // In string-only mode the whole strings are compared on the first pass, so the
                    // runs never decide the order.
                    comparisionResult = stringX.CompareTo(stringY);
                }
                else
                {
                    comparisionResult = temporaryStringX.CompareTo(temporaryStringY);
                }

                // If they aren't the same return the result
                if (comparisionResult != 0)
                {
                    // Descending order is applied here by flipping the sign of the first
                    // difference found.
                    if (SortDirection == ListSortDirection.Descending)
                        return comparisionResult * -1;

                    return comparisionResult;
                }
            }

            // When every compared run matches, the shorter string sorts first, so "AB" comes
            // before "AB1".
            if (SortDirection == ListSortDirection.Descending)
                return (lengthX - lengthY) * -1;

            return lengthX - lengthY;
        }

        /// <summary>
        /// GetSourceStrings delivers the strings which should be used for comparing
        /// </summary>
        /// <param name="objX">objectX delivered by the Compare method. Should be casted to your SiCStackJobInfoViewModel object</param>
        /// <param name="objY">objectY delivered by the Compare method. Should be casted to your SiCStackJobInfoViewModel object</param>
        /// <returns>string[] from length 2 where 0 element is stack X source string amd 1 element is stack Y source string</returns>
        protected abstract string[] GetSourceStrings(object objX, object objY);
    }
}
