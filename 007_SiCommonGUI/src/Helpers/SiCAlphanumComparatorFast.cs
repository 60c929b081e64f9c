/*
 * Orders two values in natural alphanumeric order after resolving them through GetSourceObjects,
 * so digit sequences compare by numeric value rather than character by character. Each string is
 * cut into alternating runs of digits and non-digits. Runs at the same position are compared pair
 * by pair, and the first unequal pair decides. SortDirection flips the sign of the result.
 */
using System;

namespace SiCommonGUI.Helpers
{
    public class SiCAlphanumComparatorFast : SiCComparatorSourceBase
    {
        public override int Compare(object arg1, object arg2)
        {
            var sourceObjects = GetSourceObjects(arg1, arg2);
            var x = sourceObjects[0];
            var y = sourceObjects[1];

            // If either resolved value is not a string, including null, the pair counts as equal.
            if (!(x is string sX)) return 0;
            if (!(y is string sY)) return 0;

            int lx = sX.Length;
            int ly = sY.Length;

            int mx = 0;
            int my = 0;
            while (mx < lx && my < ly)
            {
                var cx = sX[mx];
                var cy = sY[my];

                var sbNumX = new char[lx];
                int ix = 0;
                var sbNumY = new char[ly];
                int iy = 0;

                // Collects one run by taking characters while their digit-ness matches the run's
                // first character, so "ab12c" yields "ab", then "12", then "c".
                do
                {
                    sbNumX[ix++] = cx;
                    mx++;
                    if (mx >= lx) break;
                    cx = sX[mx];
                } while (char.IsDigit(cx) == char.IsDigit(sbNumX[0]));

                do
                {
                    sbNumY[iy++] = cy;
                    my++;
                    if (my >= ly) break;
                    cy = sY[my];
                } while (char.IsDigit(cy) == char.IsDigit(sbNumY[0]));

                var strX = new string(sbNumX);
                var strY = new string(sbNumY);

                int result;
                // Two digit runs compare as numbers, e.g. "9" against "10" gives 9 < 10 where text
                // comparison would put "10" first; a run too long for a long falls back to text
                // comparison.
                if (char.IsDigit(sbNumX[0]) && char.IsDigit(sbNumY[0]) && long.TryParse(strX, out long x2) && long.TryParse(strY, out long y2))
                {
                    result = x2.CompareTo(y2);
                }
                else
                {
                    result = strX.CompareTo(strY);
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

            // Every compared run was equal, so the length difference decides and the shorter
            // string sorts first in ascending order.
            if (SortDirection == System.ComponentModel.ListSortDirection.Descending)
            {
                return (lx - ly) * -1;
            }

            return (lx - ly);
        }
    }
}
