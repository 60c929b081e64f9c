/*
 * Base for system menu items whose click is answered by sending a selection list message for the
 * system menu target. The message carries a deep copy of the item info plus whatever a subclass
 * adds.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Helpers;

namespace SiCommonGUI.ViewModel.SystemMenu
{
    public abstract class SiCSystemMenuItemSelectionListViewModel : SiCSystemMenuItemViewModel
    {
        protected SiCSystemMenuItemSelectionListViewModel(SiSSystemMenuItemInfo itemInfo) : base(itemInfo)
        {
        }

        protected override void SendResponse()
        {
            var responseData = new SiSMessageWFASelectionListData()
            {
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eSiSystemMenu)
            };

            responseData.m_SystemMenuItemInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            // FillResponseData runs last before sending, so a subclass can add to or change any
            // field set above.
            FillResponseData(responseData);

            SiCSelectionListManager.Instance.Send(responseData);
        }

        /// <summary>
        /// Does nothing by default.
        /// </summary>
        protected virtual void FillResponseData(SiSMessageWFASelectionListData responseData)
        {
        }
    }
}
