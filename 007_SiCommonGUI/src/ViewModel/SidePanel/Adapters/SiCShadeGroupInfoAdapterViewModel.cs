/*
 * Wraps a SiSShadeGroupInfo as a side-panel list entry. The base class gets the item, a selector
 * for m_sShadeGroupName and the string "IDI_ShadeGroup80". A selection change is reported through
 * a SiSMessageWFASelectionListData response.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCShadeGroupInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSShadeGroupInfo>
    {
        public SiCShadeGroupInfoAdapterViewModel(SiSShadeGroupInfo itemInfo) : base(itemInfo,
            item => item.m_sShadeGroupName, "IDI_ShadeGroup80")
        {
        }

        protected override object GetIdentifier(SiSShadeGroupInfo info)
        {
            return info.m_nID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // A new radio-button view model referencing this adapter is created on every call.
            return new SiCRadioButtonViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
            SiSRangeInfo newRangeInfo)
        {
            responseData.m_ShadeGroup = ItemInfo.DeepCopy();
            // The selection state is set on the DeepCopy result rather than on ItemInfo. The
            // response's own isSelected gets the same value, which may be null.
            responseData.m_ShadeGroup.isSelected = newSelectionStatus;
            responseData.isSelected = newSelectionStatus;
        }
    }
}
