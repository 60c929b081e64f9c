using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Is used in the SelectionList to compare an Info item with connected item.
  /// </summary>
  internal class SiCItemAutoModelComparerBlockShadeColor : SiISelectionListItemAutoModelComparer
  {
    /// <summary>
    /// Comperator for Info-Item using VelleVan.Consts.SiSBlockShadeColorInfo
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public bool Compare(SiCSelectionListItemAutoModel x, SiSListItemInfoBase y)
    {
      // A null on either side never counts as a match.
      if (x == null || y == null)
      {
        return false;
      }

      // Only block shade color infos can match; any other info type returns false.
      SiSBlockShadeColorInfo item = y as SiSBlockShadeColorInfo;

      if (item != null)
      {
        // ShadeColorID must be boxed exactly as uint; a missing or differently typed value makes
        // the unboxing throw.
        uint value = (uint)x.GetProperty("ShadeColorID");

        if (value == item.m_uiShadeColorID)
        {
          return true;
        }
      }

      return false;
    }
  }
}
