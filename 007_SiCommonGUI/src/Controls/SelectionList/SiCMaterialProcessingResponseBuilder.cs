using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed MaterialProcessing in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCMaterialProcessingResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_MATERIALPROCESSING eintrag.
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

      // The item must expose its choice under the property name "ProcessingMode".
      object valueProcessingMode = item.GetProperty("ProcessingMode");

      if (valueProcessingMode != null)
      {
        // Parsing the ToString text accepts an enum value or its name; a text that matches no
        // EProcessingMode member makes Enum.Parse throw.
        response.m_eMaterialProcessing = (EProcessingMode)System.Enum.Parse(typeof(EProcessingMode), valueProcessingMode.ToString());
        return true;
      }

      return false;
    }

    #endregion
  }
}
