/*
 * Selection-list model of language entries whose items are SiCConfigLanguageInfoViewModel objects,
 * matched to incoming info records by their language string.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList.Config
{
  public class SiCConfigLanguageModel : SiCSelectionListModel<SiSConfigLanguageInfo>
  {
    public SiCConfigLanguageModel()
    {
    }

    /// <summary>
    /// The info argument is not read here; a fresh, empty view model is returned.
    /// </summary>
    protected override SiISelectionListItem CreateItemModel(SiSConfigLanguageInfo info)
    {
      var model = new SiCConfigLanguageInfoViewModel();
      return model;
    }

    /// <summary>
    /// Linear search by exact string equality on the language name; returns null when no item
    /// matches.
    /// </summary>
    protected override SiISelectionListItem GetItemModel(SiSConfigLanguageInfo info)
    {
      foreach (SiCConfigLanguageInfoViewModel model in Items)
      {
        if (info.m_sLanguage == model.Language)
        {
          return model;
        }
      }

      return null;
    }
  }
}
