/*
 * Records in a selection-list response which thumbnail modification the user picked. As a side
 * effect of building that response, it sets the thumbnail bar's active view option on the main
 * window back to None. The reset runs inside BuildResponseMessage, so it happens whenever a modify
 * item is recognised, before the caller decides whether to send the message.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;
    using System.Windows;
    using SiCommonGUI.Controls.BackgroundExtensions;
    using SiCommonGUI.Controls.Enums;

    #region SiIItemViewModelResponseBuilder

    internal class SiCThumbnailModifyInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var thumbnailModifyInfo = item as ViewModel.Data.SiCThumbnailModifyInfoViewModel;
            if (thumbnailModifyInfo != null)
            {
                response.m_ThumbnailModifyInfo = new SiSThumbnailModifyInfo();
                response.m_ThumbnailModifyInfo.m_eThumbnailModify = thumbnailModifyInfo.ThumbnailModify;

                // hide the secondary menu GroupItemBar when the user selects an option
                SetActiveViewOption();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Set the ActiveViewOption property in the SiCThumbnailBarContainer to None state
        /// </summary>
        private void SetActiveViewOption()
        {
            // Application.Current is null when no WPF application is running, which makes
            // mainWindow null and skips the reset; a main window of another type makes the direct
            // cast throw.
            var mainWindow = (SiCCommonMainWindow)Application.Current?.MainWindow;
            if (mainWindow != null)
            {
                var backgroundExtensionBottom = mainWindow.BackgroundExtensionBottomInstance;
                if (backgroundExtensionBottom != null)
                {
                    // Runs only when the main window has a bottom background extension; otherwise
                    // nothing changes.
                    backgroundExtensionBottom.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                }
            }
        }
    }

    #endregion
}
