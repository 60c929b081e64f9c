/*
 * Orders smarty keys, which are either a two-digit tooth number or a four-digit key joining two
 * teeth, so that each joining key sorts between its two teeth; the tooth order itself comes from
 * ToothCompare.
 */
using System.Collections.Generic;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer
{
    public class SiCSmartiesComparer : IComparer<int>
    {
        public int Compare(int x, int y)
        {
            if (x / 100 > 0 && y / 100 > 0)
            {
                // Two joining keys are ordered by their first tooth only, so keys that share a
                // first tooth compare equal.
                return ToothCompare(x / 100, y / 100);
            }

            if (x / 100 > 0 && y / 100 == 0)
            {
                // If the joining key's second tooth is the single tooth, its first tooth is
                // compared instead: 1817 vs 17 compares 18 with 17 and sorts first, while 1817 vs
                // 18 compares 17 with 18 and sorts after.
                return ToothCompare(x % 100 == y ? x / 100 : x % 100, y);
            }

            if (x / 100 == 0 && y / 100 > 0)
            {
                return ToothCompare(x, y % 100 == x ? y / 100 : y % 100);
            }

            return ToothCompare(x, y);
        }

        /// <summary>
        /// Same rules as SiCToothComparer: quadrants run 1, 2, 4, 3, and positions descend in
        /// quadrants 1 and 4.
        /// </summary>
        private int ToothCompare(int x, int y)
        {
            if (x / 10 > y / 10)
            {
                if (x / 10 == 4 && y / 10 == 3)
                    return -1;
                return 1;
            }

            if (x / 10 < y / 10)
            {
                if (x / 10 == 3 && y / 10 == 4)
                    return 1;
                return -1;
            }

            if (x / 10 == y / 10)
            {
                if (x % 10 > y % 10)
                {
                    if (x / 10 == 1 || x / 10 == 4)
                        return -1;
                    return 1;
                }

                if (x % 10 < y % 10)
                {
                    if (x / 10 == 1 || x / 10 == 4)
                        return 1;
                    return -1;
                }
            }

            return 0;
        }
    }
}
