/*
 * Adapts a shade guide record to a side panel radio button, described by m_sShadeGuideName, keyed
 * by m_nID and given a fixed icon key.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCShadeGuideInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSShadeGuideInfo>
    {
        public SiCShadeGuideInfoAdapterViewModel(SiSShadeGuideInfo itemInfo) : base(itemInfo, item => item.m_sShadeGuideName, "IDI_ShadeGuide80")
        {
        }

        protected override object GetIdentifier(SiSShadeGuideInfo info)
        {
            return info.m_nID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData,
                                            bool? newSelectionStatus,
                                            SiSRangeInfo newRangeInfo)
        {
            // still used!!
            responseData.m_ShadeGuide = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_ShadeGuide.isSelected = newSelectionStatus;

            responseData.isSelected = newSelectionStatus;
        }
    }
}
