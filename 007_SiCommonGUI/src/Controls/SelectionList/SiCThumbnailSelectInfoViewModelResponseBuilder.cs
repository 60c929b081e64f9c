/*
 * Records in a selection-list response which thumbnail selection the user picked, and while doing
 * so sets the thumbnail bar's active view option on the main window to None. The reset happens
 * only when the item is a select view model, and it runs before the method returns true to its
 * caller.
 */
namespace SiCommonGUI.Controls.SelectionList
{
    using FenraNo.SelectionList;
    using VelleVan.Consts;
    using System.Windows;
    using SiCommonGUI.Controls.BackgroundExtensions;
    using SiCommonGUI.Controls.Enums;

    #region SiIItemViewModelResponseBuilder

    internal class SiCThumbnailSelectInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// BuildResponseMessage.
        /// </summary>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
                return false;

            var thumbnailSelectInfo = item as ViewModel.Data.SiCThumbnailSelectInfoViewModel;
            if (thumbnailSelectInfo != null)
            {
                response.m_ThumbnailSelectInfo = new SiSThumbnailSelectInfo();
                // The response section is fully filled before the UI side effect below, so the
                // section is in place even if that step throws.
                response.m_ThumbnailSelectInfo.m_eThumbnailSelect = thumbnailSelectInfo.ThumbnailSelect;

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
            // Without a running WPF application the null-conditional yields null and the reset is
            // skipped; a main window that is not a SiCCommonMainWindow makes the cast throw.
            var mainWindow = (SiCCommonMainWindow)Application.Current?.MainWindow;
            if (mainWindow != null)
            {
                var backgroundExtensionBottom = mainWindow.BackgroundExtensionBottomInstance;
                if (backgroundExtensionBottom != null)
                {
                    backgroundExtensionBottom.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                }
            }
        }
    }

    #endregion
}
