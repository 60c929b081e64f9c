/*
 * Wraps a SiSShadeGuideInfo as a side-panel list entry. The base class gets the item, a selector
 * for m_sShadeGuideName and the string "IDI_ShadeGuide80". A selection change is copied into a
 * SiSMessageWFASelectionListData response.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCShadeGuideInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSShadeGuideInfo>
    {
        public SiCShadeGuideInfoAdapterViewModel(SiSShadeGuideInfo itemInfo) : base(itemInfo,
            item => item.m_sShadeGuideName, "IDI_ShadeGuide80")
        {
        }

        protected override object GetIdentifier(SiSShadeGuideInfo info)
        {
            return info.m_nID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Every call returns a fresh radio-button view model that holds this adapter.
            return new SiCRadioButtonViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
            SiSRangeInfo newRangeInfo)
        {
            responseData.m_ShadeGuide = ItemInfo.DeepCopy();
            // isSelected is written to the object DeepCopy returned, not to ItemInfo. The response
            // carries the same nullable flag, even when it is null.
            responseData.m_ShadeGuide.isSelected = newSelectionStatus;
            responseData.isSelected = newSelectionStatus;
        }
    }
}
