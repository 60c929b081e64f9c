using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed MaterialClass in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCMaterialClassResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_MATERIALCLASS eintrag.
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

      object valueID = item.GetProperty("ID");
      object valueMaterialName = item.GetProperty("MaterialName");

      // The ID is what makes the entry usable; without it no material class is sent, even if a
      // name is present.
      if (valueID != null)
      {
        // A fresh info object replaces any earlier one, so a name from a previous selection never
        // carries over.
        response.m_MaterialClass = new SiSMaterialClassInfo();
        // The ID must be boxed exactly as int; unboxing a uint or long here throws.
        response.m_MaterialClass.m_nID = (int)(valueID);
        if(valueMaterialName!=null)
        {
          response.m_MaterialClass.m_sMaterialName = valueMaterialName.ToString();
        }
        return true;
      }

      return false;
    }

    #endregion
  }
}
