/*
 * Turns a selected acquisition add-area item into the response payload of a selection list
 * message, then resets the thumbnail bar's active view option in the main window.
 * BuildResponseMessage returns false and leaves the response untouched when the item or response
 * is null, or when the item is another view model type. Otherwise it replaces m_AcqAddAreaInfo
 * with a new object holding the area type and content flag, and returns true.
 */
using System.Windows;
using SiCommonGUI;
using FenraNo.SelectionList;

using VelleVan.Consts;
using SiCommonGUI.Controls;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList
{
  /// <summary>
  /// Response builder helper class for creating Response for <see cref="FenraNo.SelectionList.SiSelectionListMessageResponseEvent"/> message.
  /// </summary>
  internal class SiCAcqAddAreaInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
  {
    public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
    {
      if ((item == null) || (response == null))
      {
        return false;
      }
      SiCAcqAddAreaInfoViewModel acqAddAreaInfoModel = item as SiCAcqAddAreaInfoViewModel;
      if (acqAddAreaInfoModel != null)
      {
        response.m_AcqAddAreaInfo = new SiSAcqAddAreaInfo();
        response.m_AcqAddAreaInfo.m_eAreaType = acqAddAreaInfoModel.AreaType;
        response.m_AcqAddAreaInfo.m_hasContent = acqAddAreaInfoModel.HasContent;

        // Runs only after the payload is filled, so a rejected item leaves the thumbnail bar as it
        // was.
        SetActiveViewOption();

        return true;
      }
      return false;
    }

    private void SetActiveViewOption()
    {
      // Workaround: Needs to show thumbnail maybe longer (movie) 
      SiCCommonMainWindow    mainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;

      // Either link in the chain from main window to thumbnail container can be null; a missing
      // link skips the reset without error.
      if (mainWindow != null)
      {
        SiCBackgroundExtensionBottom  backgroudext = mainWindow.BackgroundExtensionBottomInstance;
        
        if (backgroudext != null)
        {
          backgroudext.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
        }
      }
    }
  }

}
