/*
 * Wraps a SiSShadeColorInfo as a side-panel list entry. The base class gets the item, a selector
 * for m_sShadeColorName and the string "IDI_ShadeColor80". A selection change is written into a
 * SiSMessageWFASelectionListData response.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCShadeColorInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSShadeColorInfo>
    {
        public SiCShadeColorInfoAdapterViewModel(SiSShadeColorInfo itemInfo) : base(itemInfo,
            item => item.m_sShadeColorName, "IDI_ShadeColor80")
        {
        }

        protected override object GetIdentifier(SiSShadeColorInfo info)
        {
            return info.m_nID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Each call builds a new radio-button view model bound to this adapter.
            return new SiCRadioButtonViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
            SiSRangeInfo newRangeInfo)
        {
            responseData.m_ShadeColor = ItemInfo.DeepCopy();
            // The flag goes on the object DeepCopy returns, not on ItemInfo. The same nullable
            // value, null included, is mirrored on the response itself.
            responseData.m_ShadeColor.isSelected = newSelectionStatus;
            responseData.isSelected = newSelectionStatus;
        }
    }
}
