using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed MillMode in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCMillModeResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den VelleVan.Consts.SiSResponseSelectionListKey.MILLMODE eintrag.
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

      object valueMillMode = item.GetProperty("MillMode");

      if (valueMillMode != null)
      {
        // Unlike the parsed builders, this unboxes directly, so the property must hold an
        // EMillMode value, not a name or an int.
        response.m_eMillMode = (EMillMode)valueMillMode;
        // Picking a mill mode always marks the reply as a selection.
        response.isSelected = true;
        return true;
      }

      return false;
    }

    #endregion
  }
}
