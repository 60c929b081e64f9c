using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed MillStackExport in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCMillStackExportResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_MILL_STACK_EXPORT eintrag.
    /// </summary>
    /// <param name="item">das dazugehörige <see cref="FenraNo.SelectionList.SiCSelectionListItemAutoModel"/>.</param>
    /// <param name="response">Die zu erstellende Responsenachricht.</param>
    /// <returns>true wenn die ResponsenNachricht gebaut werden konnte.</returns>
    public bool BuildResponseMessage(SiCSelectionListItemAutoModel item,
      ref SiSMessageWFASelectionListData response)
    {
      // With no item or no message, false is returned and nothing is written.
      if (item == null || response == null)
      {
        return false;
      }

      object StackExportValue = item.GetProperty("StackExport");

      // The property must hold a boxed SiEStackExport value; any other type makes the unboxing
      // below throw.
      if (StackExportValue != null)
      {
        // A new info object is built and attached only after the value is set, so the message
        // never holds a half-filled one.
        SiSMillStackExportInfo info = new SiSMillStackExportInfo();
        info.m_eStackExport=(SiEStackExport)StackExportValue;
        response.m_MillStackExportInfo = info;
        return true;
      }

      return false;
    }

    #endregion
  }
}
