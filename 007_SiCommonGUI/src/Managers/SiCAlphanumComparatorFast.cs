using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FenraNo.Data;
using SiCommonGUI.Controls.SelectionList;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Comparer implementation to sort alphabetical (and natural order / key length sorted) 
    /// </summary>
    public class SiCAlphanumComparatorFast : SiCComparatorSourceBase
    {
        /// <summary>
        /// String comparison implementation with natural order alphabetical implementation
        /// </summary>
        /// <param name="arg1">string to compare</param>
        /// <param name="arg2">string to compare</param>
        /// <returns></returns>
        public override int Compare(object arg1, object arg2)
        {
            // Resolves the sort property first, so the strings compared are property values, not
            // the row objects themselves.
            object[] objs = GetSourceObjects(arg1, arg2);

            object o1 = objs[0];
            object o2 = objs[1];

            string s1 = o1 as string;
            // A null or non-string value on either side compares as equal, leaving that pair's
            // order to the sort.
            if (s1 == null) { return 0; }

            string s2 = o2 as string;
            if (s2 == null) { return 0; }

            int len1 = s1.Length;
            int len2 = s2.Length;
            int marker1 = 0;
            int marker2 = 0;

            // Walk through two the strings with two markers.
            while (marker1 < len1 && marker2 < len2)
            {
                char ch1 = s1[marker1];
                char ch2 = s2[marker2];

                // Some buffers we can build up characters in for each chunk.
                char[] space1 = new char[len1];
                // Each pass builds one chunk per string: a run of only digits or only non-digits,
                // decided by the chunk's first character.
                int loc1 = 0;
                char[] space2 = new char[len2];
                int loc2 = 0;

                // Walk through all following characters that are digits or
                // characters in BOTH strings starting at the appropriate marker.
                // Collect char arrays.
                do 
                {
                    space1[loc1++] = ch1;
                    marker1++;

                    if (marker1 >= len1)
                    {
                        break;
                    }
                    ch1 = s1[marker1];
                } while (Char.IsDigit(ch1) == Char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 >= len2)
                    {
                        break;
                    }
                    ch2 = s2[marker2];
                } while (Char.IsDigit(ch2) == Char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string str1 = new string(space1);
                string str2 = new string(space2);

                int result;
                // Digit chunks compare by value, so "file9" sorts before "file10"; a chunk too
                // long for Int64 fails to parse and falls back to text comparison.
                if (Char.IsDigit(space1[0]) && Char.IsDigit(space2[0]) && Int64.TryParse(str1, out long thisNumericChunk) && Int64.TryParse(str2, out long thatNumericChunk))
                {
                    result = thisNumericChunk.CompareTo(thatNumericChunk);
                }
                else
                {
                    // The buffers are sized to the whole string, so unused slots stay as '\0' in
                    // the built strings and take part in this comparison.
                    result = str1.CompareTo(str2);
                }

                if (result != 0)
                {
                    if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
                    {
                        return result * -1;
                    }

                    return result;
                }
            }
            // When every compared chunk is equal, the shorter string comes first, e.g. "ab" before
            // "ab1" since 2 - 3 is negative.
            if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
            {
                return (len1 - len2) * -1;
            }
            return len1 - len2;
            
        }
    }
}
