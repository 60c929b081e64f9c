using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Is used in the SelectionList to compare an Info item with connected item.
  /// </summary>
  internal class SiCItemAutoModelComparerPlugin : SiISelectionListItemAutoModelComparer
  {
    /// <summary>
    /// Comperator for Info-Item using VelleVan.Consts.SiSConfigPluginInfo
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

      // Only plugin infos can match; any other info type returns false.
      SiSConfigPluginInfo item = y as SiSConfigPluginInfo;

      if (item != null)
      {
        string value = x.GetProperty("PluginName") as string;

        // Plugin names are compared ignoring case, so "Foo" and "foo" match; a null name matches
        // only another null.
        return string.Compare(item.m_sPluginName, value, true) == 0;
      }

      return false;
    }
  }
}
