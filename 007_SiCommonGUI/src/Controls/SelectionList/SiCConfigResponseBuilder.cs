using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed ConfigType in the case a user selected an item in a SelectionList GUI-Element.
  /// </summary>
  internal class SiCConfigResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_SETUP_CONFIG eintrag.
    /// </summary>
    /// <param name="item">das dazugehörige <see cref="FenraNo.SelectionList.SiCSelectionListItemAutoModel"/>.</param>
    /// <param name="response">Die zu erstellende Responsenachricht.</param>
    /// <returns>true wenn die ResponsenNachricht gebaut werden konnte.</returns>
    public bool BuildResponseMessage(SiCSelectionListItemAutoModel item,
      ref SiSMessageWFASelectionListData response)
    {
      // With no item or no message to fill there is nothing to build, so the caller gets false and
      // the message is left untouched.
      if (item == null || response == null)
      {
        return false;
      }

      // The item must expose its choice under the property name "Config"; a missing property
      // leaves the message unchanged.
      object valueConfig = item.GetProperty("Config");

      if (valueConfig != null)
      {
        // Going through ToString lets the stored value be either an enum value or its name; an
        // unknown name makes Enum.Parse throw.
        response.m_eConfig = (SiEConfig)System.Enum.Parse(typeof(SiEConfig), valueConfig.ToString());
        return true;
      }

      return false;
    }

    #endregion
  }
}
