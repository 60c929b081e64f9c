/*
 * Adds the thumbnail-select value of a clicked SiCThumbnailSelectInfoViewModel to the response and
 * then resets the main window's thumbnail bar view option to None. The reset is a UI side effect
 * of building, and it happens before the caller sends anything. Null arguments or a wrong item
 * type return false and leave both the response and the window unchanged.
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
    /// 选择快照信息 Builder 
    /// </summary>
    /// <seealso cref="SiCommonGUI.Controls.SelectionList.SiIItemViewModelResponseBuilder" />
    class SiCThumbnailSelectInfoViewModelResponseBuilder : SiIItemViewModelResponseBuilder
    {
        /// <summary>
        /// 构建响应数据
        /// </summary>
        /// <param name="item">The item.<see cref="SiISelectionListItem"/></param>
        /// <param name="response">The response.<see cref="SiSMessageWFASelectionListData"/></param>
        /// <returns></returns>
        public bool BuildResponseMessage(SiISelectionListItem item, ref SiSMessageWFASelectionListData response)
        {
            // A null on either argument returns false, so the window is not touched either.
            if (item == null || response == null)
            {
                return false;
            }

            if (item is SiCThumbnailSelectInfoViewModel thumbnailSelectInfo)
            {
                response.m_ThumbnailSelectInfo = new SiSThumbnailSelectInfo();
                response.m_ThumbnailSelectInfo.m_eThumbnailSelect = thumbnailSelectInfo.ThumbnailSelect;
                // The reset comes after the select info is attached and runs only on this success
                // path.
                SetActiveViewOption();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the main window's bottom background extension and sets its thumbnail container's
        /// active view option to None. It stops quietly if the window or the section is null.
        /// </summary>
        private void SetActiveViewOption()
        {
            // A direct cast: a null main window passes through as null, but a window of any other
            // type throws here.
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
