using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed MillOptions in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCMillOptionsResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_MILLOPTIONS eintrag.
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

      object valueMillOptions = item.GetProperty("MillOptions");
      object valueIsSelected = item.GetProperty("IsSelected");

      if (valueMillOptions != null)
      {
        // The property must hold a boxed EMillOptions value; a string or int here makes the
        // unboxing throw.
        response.m_eMillOptions = (EMillOptions)valueMillOptions;
        // The reply carries the inverted state: an item that was selected is sent as deselected,
        // and one that was not is sent as selected.
        response.isSelected = !((bool)valueIsSelected);
        return true;
      }

      return false;
    }

    #endregion
  }
}
