using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed ParamterGroup in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCParamterGroupResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_PARAM_GROUP eintrag.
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

      object groupType = item.GetProperty("ParameterGroupType");

      if (groupType != null)
      {
        // Any earlier parameter group info on the message is replaced, not merged.
        response.m_ParameterGroupItemInfo = new SiSParameterGroupItemInfo();
        // Parsing the ToString text accepts an enum value or its name; an unknown value makes
        // Enum.Parse throw after the new info object is already attached.
        response.m_ParameterGroupItemInfo.m_eParameterGroupType = (SiEParameterGroup)System.Enum.Parse(typeof(SiEParameterGroup), groupType.ToString());
        return true;
      }

      return false;
    }

    #endregion
  }
}
