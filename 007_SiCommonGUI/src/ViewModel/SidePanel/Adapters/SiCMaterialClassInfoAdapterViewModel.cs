/*
 * Wraps a material-class record for the side panel list: the base adapter gets the record, a
 * description read from m_sMaterialName and a fixed icon key, items are matched by m_nID, each
 * shows as a radio button, and a selection change is written back into the response message.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCMaterialClassInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMaterialClassInfo>
    {
        public SiCMaterialClassInfoAdapterViewModel(SiSMaterialClassInfo itemInfo) : base(itemInfo, item => item.m_sMaterialName, "IDI_MaterialClass80")
        {
        }

        protected override object GetIdentifier(SiSMaterialClassInfo info)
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
            responseData.m_MaterialClass = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            responseData.m_MaterialClass.isSelected = newSelectionStatus;

            responseData.isSelected = newSelectionStatus;
        }
    }
}
