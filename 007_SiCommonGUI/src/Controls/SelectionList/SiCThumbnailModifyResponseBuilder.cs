using VelleVan.Consts;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using FenraNo.SelectionList;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Builds a SiSMessageWFASelectionListData - Message for a changed ThumbnailModify in the case a user selected an item in a
  /// SelectionList GUI-Element.
  /// </summary>
  internal class SiCThumbnailModifyResponseBuilder : SiIItemAutoModelResponseBuilder
  {
    #region ---   BuildResponseMessage   ---

    /// <summary>
    /// Erzeugt die responsenachricht für den IDS_THUMBNAIL_MODIFY eintrag.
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

      object thumbnailmodify = item.GetProperty("ThumbnailModify");

      if (thumbnailmodify != null)
      {
        response.m_ThumbnailModifyInfo = new SiSThumbnailModifyInfo();
        // The property must hold a boxed ECAIThumbnailModify value; a string or int here makes the
        // unboxing throw.
        response.m_ThumbnailModifyInfo.m_eThumbnailModify = (ECAIThumbnailModify)thumbnailmodify;
        // After a modify choice, the thumbnail bar's active view option is reset to None.
        SetActiveViewOption();
        return true;
      }

      return false;
    }
    /// <summary>
    /// Clears the active view option of the thumbnail bar in the main window; it does nothing when
    /// there is no main window or no bottom extension.
    /// </summary>
    private void SetActiveViewOption()
    {
      // The cast throws if the main window is some other window type; it yields null only when no
      // main window is set.
      SiCCommonMainWindow mainWin = (SiCCommonMainWindow)Application.Current.MainWindow;
      if (mainWin != null)
      {
        var view = mainWin.BackgroundExtensionBottomInstance;
        if (view != null)
        {
          view.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
        }
      }
    }

    #endregion
  }
}
