using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Adaptert das SidePanelAdaptertInfo Item für Label am SidePanel
    /// </summary>
    public class SiCSidePanelLabelValueAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSSidePanelLabelValueInfo>
    {
        /// <summary>
        /// Konstruktor der SiCSidePanelLabelValueAdapterViewModel Datenklasse
        /// </summary>
        /// <param name="itemInfo">Selection-List item</param>
        public SiCSidePanelLabelValueAdapterViewModel(SiSSidePanelLabelValueInfo itemInfo)
            : base(itemInfo)
        {
        }

        /// <inheritdoc/>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // This row is display-only. FillResponseData writes nothing, so a response built from
            // this item carries none of its data. The item is identified by m_iID.
            return new SiCLabelValueViewModel(this);
        }

        /// <inheritdoc/>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus = null, SiSRangeInfo newRangeInfo = null)
        {
        }

        /// <inheritdoc/>
        protected override object GetIdentifier(SiSSidePanelLabelValueInfo info) => info.m_iID;
    }
}
