/*
 * Builders that turn a selected acquisition-related list item into the matching part of a
 * selection-list response. Each BuildResponseMessage returns false when the item or response is
 * null. Otherwise it reads named properties from the item through GetProperty, creates one info
 * object and stores it in one response field. A required property that is missing also gives
 * false. Only the add-area builder acts outside the response: on success it resets the active view
 * option of the thumbnail bar on the main window.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Controls.BackgroundExtensions;
using SiCommonGUI.Controls.Enums;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCAcqAddAreaResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        /// <summary>
        /// The response arrives by ref but is only filled in, never replaced, so the caller's
        /// object is the one that carries the result.
        /// </summary>
        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lType = item.GetProperty("AreaType");
            // HasContent is unboxed before AreaType is checked, so it must hold a boxed bool even
            // when the method goes on to return false; a null value makes this unboxing throw.
            bool lHasContent = (bool)item.GetProperty("HasContent");

            if (lType != null)
            {
                response.m_AcqAddAreaInfo = new SiSAcqAddAreaInfo();
                response.m_AcqAddAreaInfo.m_eAreaType = (ECAIAreaType)lType;
                response.m_AcqAddAreaInfo.m_hasContent = lHasContent;
                // Runs only after the response field is filled, so a build that returns false
                // leaves the thumbnail view option untouched.
                SetActiveViewOption();

                return true;
            }

            return false;
        }

        private void SetActiveViewOption()
        {
            // Application.Current.MainWindow may only be read on the UI thread. The cast throws if
            // the main window is of another window type, while a missing window or bottom
            // extension just skips the reset.
            SiCCommonMainWindow lMainWindow = (SiCCommonMainWindow)Application.Current.MainWindow;
            if (lMainWindow != null)
            {
                SiCBackgroundExtensionBottom lExtension = lMainWindow.BackgroundExtensionBottomInstance;
                if (lExtension != null)
                {
                    lExtension.ThumbnailContainer.ActiveViewOption = SiEThumbnailBarViewOptions.None;
                }
            }
        }

        #endregion
    }

    internal class SiCAcqAreaResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            // Without AreaType the method returns false and m_AcqAreaInfo keeps whatever it held
            // before.
            object lType = item.GetProperty("AreaType");

            if (lType != null)
            {
                response.m_AcqAreaInfo = new SiSAcqAreaInfo();
                response.m_AcqAreaInfo.m_eAreaType = (ECAIAreaType)lType;

                return true;
            }

            return false;
        }

        #endregion
    }

    internal class SiCAddDeviceResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            // Reads no item properties: any non-null item yields an empty add-device info and
            // true.
            response.m_AddDeviceInfoResponse = new SiSAddDeviceInfoResponse();
            return true;
        }

        #endregion
    }

    internal class SiCBagelItemResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region SiIItemAutoModelResponseBuilder Members

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }

            object lBagelType = item.GetProperty("BagelItemType");

            // A missing BagelItemType returns false and leaves m_BagelItemInfo as it was; a
            // present one must be a boxed SiEBagelItemType for the unboxing to succeed.
            if (lBagelType != null)
            {
                SiSBagelItemInfo lBagelInfo = new SiSBagelItemInfo();

                lBagelInfo.m_eBagelItemType = (SiEBagelItemType)lBagelType;

                response.m_BagelItemInfo = lBagelInfo;
                return true;
            }

            return false;
        }

        #endregion
    }
}
