using VelleVan.Consts;
using FenraNo.SelectionList;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed ThumbnailFilter in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCThumbnailFilterResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_THUMBNAIL_FILTER eintrag.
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

      object thumbnailfilter = item.GetProperty("ThumbnailFilter");

      // The property must hold a boxed ECAIThumbnailFilter value; a string or int here makes the
      // unboxing throw.
      if (thumbnailfilter != null)
      {
        // Any earlier filter info on the message is replaced, not merged.
        response.m_ThumbnailFilterInfo = new SiSThumbnailFilterInfo();
        response.m_ThumbnailFilterInfo.m_eThumbnailFilter = (ECAIThumbnailFilter)thumbnailfilter;


        return true;
      }

      return false;
    }

    #endregion
  }
}
