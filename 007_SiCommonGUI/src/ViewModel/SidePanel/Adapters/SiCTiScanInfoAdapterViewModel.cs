/*
 * Adapts a SiSTiScanInfo record to a side panel radio button keyed by m_uiTiScanID and described
 * by m_sTiScanName, sharing its icon key with the TiBase adapter. Update accepts a non-null,
 * non-ignored name, and the response carries only the id and selection.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCTiScanInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSTiScanInfo>
    {
        public SiCTiScanInfoAdapterViewModel(SiSTiScanInfo itemInfo) : base(itemInfo, item => item.m_sTiScanName, "IDI_Scanbody80")
        {
        }

        protected override object GetIdentifier(SiSTiScanInfo info)
        {
            return info.m_uiTiScanID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSTiScanInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.m_sTiScanName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTiScanName))
            {
                // The name passed to SetField is Description, since the displayed text is derived
                // from m_sTiScanName.
                SetField(ref ItemInfo.m_sTiScanName, updateInfo.m_sTiScanName, nameof(Description));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
                                            SiSRangeInfo newRangeInfo)
        {
            // Only the id and the selection status are sent; the record itself stays out of the
            // response.
            responseData.m_uiTiScanID = ItemInfo.m_uiTiScanID;
            responseData.isSelected = newSelectionStatus;
        }
    }
}
