using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed Thumbnail in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCThumbnailResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den VelleVan.Consts.SiSResponseSelectionListKey.THUMBNAIL eintrag.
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

      // Unlike the other builders there is no presence check; both values are unboxed directly
      // below, so the item must carry both.
      object selectionType = item.GetProperty("SelectionType");
      object destinationArea = item.GetProperty("DestinationArea");

      SiSThumbnailResponseInfo data = new SiSThumbnailResponseInfo();
      // A missing or non-string GUID gives null instead of throwing.
      data.m_sGUID = item.GetProperty("GUID") as string;
      // A null or differently typed area or selection value makes these unboxings throw before the
      // message is changed.
      data.m_eDestinationArea = (ECAIAreaType)destinationArea;
      data.m_eSelectionType = (SiEThumbnailSelectionType)selectionType;

      response.m_ThumbnailResponseInfo = data;

      // This builder reports success whenever it gets past the unboxing.
      return true;
    }

    #endregion
  }
}
