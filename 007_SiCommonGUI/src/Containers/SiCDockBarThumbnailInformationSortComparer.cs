using System.Collections.Generic;

namespace SiCommonGUI.Controls.Acquire
{
    /// <summary>
    /// Orders the thumbnails of an area by ascending sort index, so the last entry, the one shown
    /// in front, is the one with the highest index.
    /// </summary>
    class SiCDockBarThumbnailInformationSortComparer : IComparer<SiCDockBarThumbnailInformation>
    {
        public int Compare(SiCDockBarThumbnailInformation x, SiCDockBarThumbnailInformation y)
        {
            if (ReferenceEquals(x, y))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;
            return x.Sortindex.CompareTo(y.Sortindex);
        }
    }
}
