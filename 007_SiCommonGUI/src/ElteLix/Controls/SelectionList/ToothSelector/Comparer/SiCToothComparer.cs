/*
 * Orders two-digit tooth numbers, with the tens digit as quadrant and the units digit as position,
 * into the sequence 18…11, 21…28, 48…41, 31…38; equal numbers give 0.
 */
using System.Collections.Generic;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer
{
    internal class SiCToothComparer : IComparer<int>
    {
        public int Compare(int x, int y)
        {
            if (x / 10 > y / 10)
            {
                // Quadrant 4 sorts before quadrant 3, the one quadrant pair taken out of numeric
                // order.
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
                    // Within quadrants 1 and 4 a higher position sorts first, e.g. 18 before 11;
                    // in 2 and 3 it sorts last.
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
