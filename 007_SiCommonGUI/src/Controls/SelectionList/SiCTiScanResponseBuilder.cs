using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed TiScan in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCTiScanResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_TITANIUMSCAN eintrag.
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

      // The item must expose its choice under the property name "TiScanID".
      object valueID = item.GetProperty("TiScanID");

      if (valueID != null)
      {
        // The ID must be boxed exactly as uint; an int value makes this unboxing throw.
        response.m_uiTiScanID = (uint)(valueID);
        return true;
      }

      return false;
    }

    #endregion
  }
}
