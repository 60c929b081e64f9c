/*
 * Adapts a SiSTiBaseInfo record to a side panel radio button keyed by m_uiTiBaseID and described
 * by m_sTiBaseName, sharing its icon key with the TiScan adapter. Update accepts a non-null,
 * non-ignored name, and the response carries only the id and selection.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCTiBaseInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSTiBaseInfo>
    {
        public SiCTiBaseInfoAdapterViewModel(SiSTiBaseInfo itemInfo) : base(itemInfo, item => item.m_sTiBaseName, "IDI_Scanbody80")
        {
        }

        protected override object GetIdentifier(SiSTiBaseInfo info)
        {
            return info.m_uiTiBaseID;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void Update(SiSTiBaseInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.m_sTiBaseName != null && !SiSStringTemplates.IsIgnore(updateInfo.m_sTiBaseName))
            {
                // The name passed to SetField is Description, since the displayed text is derived
                // from m_sTiBaseName.
                SetField(ref ItemInfo.m_sTiBaseName, updateInfo.m_sTiBaseName, nameof(Description));
            }
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus,
                                            SiSRangeInfo newRangeInfo)
        {
            // The response gets the id alone; no copy of the record is attached.
            responseData.m_uiTiBaseID = ItemInfo.m_uiTiBaseID;
            responseData.isSelected = newSelectionStatus;
        }
    }
}
