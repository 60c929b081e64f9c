/*
 * Adapts a SiSTiBaseCompanyInfo record to a side panel radio button keyed by m_uiID and described
 * by m_Name. Update takes a new name only when it is non-null and not the ignore marker, and the
 * response carries just the id and the selection status.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCTiBaseCompanyInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSTiBaseCompanyInfo>
    {
        public SiCTiBaseCompanyInfoAdapterViewModel(SiSTiBaseCompanyInfo itemInfo) : base(itemInfo, item => item.m_Name, "IDI_TiBaseCompany80")
        {
        }

        protected override object GetIdentifier(SiSTiBaseCompanyInfo info)
        {
            return info.m_uiID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSTiBaseCompanyInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.m_Name != null && !SiSStringTemplates.IsIgnore(updateInfo.m_Name))
            {
                // The property name passed is Description, the text built from m_Name, and not the
                // field being written.
                SetField(ref ItemInfo.m_Name, updateInfo.m_Name, nameof(Description));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
                                            SiSRangeInfo newRangeInfo)
        {
            // Only the id goes into the response, not a copy of the record.
            responseData.m_uiTiBaseCompanyID = ItemInfo.m_uiID;
            responseData.isSelected = newSelectionStatus;
        }
    }
}
