/*
 * Adds the thumbnail-modify value of a clicked SiCThumbnailModifyInfoViewModel to the response and
 * then, as a side effect, resets the main window's thumbnail bar view option to None. The reset
 * happens while the message is being built, before the caller sends it. It runs only on the
 * success path, so a null argument or a wrong item type changes neither the response nor the
 * window.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;
using SiCommonGUI.ViewModel.Data;
using FenraNo.SelectionList;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// 修改快照信息 Builder
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCThumbnailModifyInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCThumbnailModifyInfoViewModel thumbnailModifyInfo)
            {
                response.m_ThumbnailModifyInfo = new SiSThumbnailModifyInfo();
                response.m_ThumbnailModifyInfo.m_eThumbnailModify = thumbnailModifyInfo.ThumbnailModify;
                // The view option is reset only after the modify info is in place, just before
                // true is returned.
                SetActiveViewOption();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the bottom background extension of the main window and sets its thumbnail
        /// container's active view option to None. When the main window or the bottom section is
        /// null, it does nothing.
        /// </summary>
        private void SetActiveViewOption()
        {
            // This is a direct cast, not "as", so a main window of another type throws; a null
            // main window stays null and is skipped below.
            var activatedWindow = (SiCCommonMainWindow)Application.Current.MainWindow;
            if (activatedWindow != null)
            {
                var bottomSection = activatedWindow.BackgroundExtensionBottomInstance;
                if (bottomSection != null)
                {
                    bottomSection.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                }
            }
        }
    }
}
