/*
 * Matches a plugin view-model entry of the selection list against a plugin info record by plugin
 * name, ignoring case.
 */
using VelleVan;
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  internal class SiCItemViewModelComparerPlugin : SiISelectionListItemViewModelComparer
  {
    #region [public] {methods}
    public bool Compare(SiISelectionListItem x, SiSListItemInfoBase y)
    {
      if (x == null || y == null)
      {
        return false;
      }
      SiCConfigPluginInfoViewModel VMPluginInfo = x as SiCConfigPluginInfoViewModel;
      SiSConfigPluginInfo    PluginInfo   = y as SiSConfigPluginInfo;

      // Both casts must succeed, so an argument of any other type never matches; a name "Foo"
      // matches "foo".
      return VMPluginInfo != null && PluginInfo != null && string.Compare(PluginInfo.m_sPluginName,VMPluginInfo.PluginName,true) == 0;
    }
    #endregion
  }
}
