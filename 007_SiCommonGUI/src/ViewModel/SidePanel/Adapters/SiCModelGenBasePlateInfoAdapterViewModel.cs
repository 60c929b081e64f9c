/*
 * Adapts a model-generation base plate record to a side panel radio button; the base adapter gets
 * format strings for its text and icon, and m_ePlateType serves as the identifier.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCModelGenBasePlateInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSModelGenBasePlateInfo>
    {
        public SiCModelGenBasePlateInfoAdapterViewModel(SiSModelGenBasePlateInfo itemInfo) : base(itemInfo, "IDS_{0}", "IDI_{0}32")
        {
        }

        protected override object GetIdentifier(SiSModelGenBasePlateInfo info)
        {
            return info.m_ePlateType;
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
            responseData.m_ModelGenBasePlateInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_ModelGenBasePlateInfo.isSelected = newSelectionStatus;
        }
    }
}
