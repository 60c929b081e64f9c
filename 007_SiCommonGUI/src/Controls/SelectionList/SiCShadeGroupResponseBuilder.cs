using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed VelleVan.Consts.SiSShadeGroupInfo in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCShadeGroupResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_SHADE_GROUP eintrag.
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
      object valueShadeGroupName = item.GetProperty("ShadeGroupName");

      // The ID decides success; the name is optional and is left at its default when absent.
      if (valueID != null)
      {
        // A fresh info object replaces any earlier one, so a name from a previous selection never
        // carries over.
        response.m_ShadeGroup = new SiSShadeGroupInfo();
        // The ID must be boxed exactly as int; unboxing another numeric type throws.
        response.m_ShadeGroup.m_nID = (int)(valueID);
        if (valueShadeGroupName!=null)
        {
          response.m_ShadeGroup.m_sShadeGroupName = valueShadeGroupName.ToString();
        }
        return true;
      }

      return false;
    }

    #endregion
  }
}
