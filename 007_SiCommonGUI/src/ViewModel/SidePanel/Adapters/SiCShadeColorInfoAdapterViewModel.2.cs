/*
 * Adapts a shade color record to a side panel radio button, described by m_sShadeColorName, keyed
 * by m_nID and given a fixed icon key.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCShadeColorInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSShadeColorInfo>
    {
        public SiCShadeColorInfoAdapterViewModel(SiSShadeColorInfo itemInfo) : base(itemInfo, item => item.m_sShadeColorName, "IDI_ShadeColor80")
        {
        }

        protected override object GetIdentifier(SiSShadeColorInfo info)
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
            responseData.m_ShadeColor = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_ShadeColor.isSelected = newSelectionStatus;

            responseData.isSelected = newSelectionStatus;
        }
    }
}
