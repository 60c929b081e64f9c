using System.Collections.Generic;

namespace FenraNo.CustomControls.ToothSelector.Comparer
{
    /// <summary>
    /// Orders tooth numbers (FDI). By default they are ordered by number. When the teeth span both
    /// quadrants of a jaw (IsMultiQuadrant), they are ordered along the arch as the odontogram shows
    /// them: upper jaw 18..11 21..28, then lower jaw 48..41 31..38 (deciduous 5x..8x likewise).
    /// </summary>
    public class SiCToothSorter : IComparer<int>
    {
        public bool IsMultiQuadrant { get; set; }

        public int Compare(int x, int y)
        {
            if (!IsMultiQuadrant || !IsTooth(x) || !IsTooth(y))
            {
                return x.CompareTo(y);
            }
            return ArchPosition(x).CompareTo(ArchPosition(y));
        }

        private static bool IsTooth(int number)
        {
            int quadrant = number / 10;
            int tooth = number % 10;
            return quadrant >= 1 && quadrant <= 8 && tooth >= 1 && tooth <= 8;
        }

        /// <summary>
        /// Position along the arches: the upper jaw before the lower one, and in each jaw the
        /// patient's right quadrant from the back to the middle, then the left one outwards.
        /// </summary>
        private static int ArchPosition(int number)
        {
            int quadrant = (number / 10 - 1) % 4 + 1;
            int tooth = number % 10;
            int jaw = quadrant <= 2 ? 0 : 100;
            bool rightSide = quadrant == 1 || quadrant == 4;
            return jaw + (rightSide ? 10 - tooth : 10 + tooth);
        }
    }
}
