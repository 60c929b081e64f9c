using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed ScanbodyType in the case a user selected
  /// an item in a SelectionList GUI-Element.
  /// </summary>
  internal class SiCScanbodyTypeResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_SCANBODY_TYPE eintrag.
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

      object value = item.GetProperty("ScanbodyType");

      // Parsing the ToString text accepts an enum value or its name; an unknown value throws
      // before the message is changed, because parsing happens inside the initializer.
      if (value != null)
      {
        response.m_ScanbodyTypeInfo = new SiSScanbodyTypeInfo()
        {
          m_eScanbodyType = (EScanbodyType)System.Enum.Parse(typeof(EScanbodyType), value.ToString())
        };
        return true;
      }

      return false;
    }

    #endregion
  }
}
