namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.ViewModel.SidePanel.Items;

    /// <summary>
    /// Adapter for mill stack export info externally passed to SL application.
    /// </summary>
    public class SiCMillStackExportInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMillStackExportInfo>
    {
        /// <summary>
        /// Selections made on these entries are reported as mill stack export targets.
        /// </summary>
        public override SiESelectionTargetKind SelectionTargetKind { get { return SiESelectionTargetKind.eSTK_MillStackExport; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCMillStackExportInfoAdapterViewModel"/> class.
        /// </summary>
        public SiCMillStackExportInfoAdapterViewModel(SiSMillStackExportInfo itemInfo)
            : base(itemInfo, "IDS_{0}", "IDI_{0}32") { }

        /// <summary>
        /// Gets the model based unique identifier.
        /// </summary>
        /// <param name="info">Information used to calculate the identifier.</param>
        /// <returns>
        /// Unique identifier.
        /// </returns>
        protected override object GetIdentifier(SiSMillStackExportInfo info)
        {
            // The export enum value alone identifies the entry, so two infos with the same value
            // map to the same adapter.
            return info.m_eStackExport;
        }

        /// <summary>
        ///Gets the side panel item view model for the represented info adapter.
        ///</summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Always a radio button, so only one export option is shown as chosen within its
            // group.
            return new SiCRadioButtonViewModel(this);
        }

        /// <summary>
        ///Fills the response with represented info adapter values.
        ///</summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // Only the deep-copied info is sent. The new selection status and range are not
            // written into the response for this kind.
            responseData.m_MillStackExportInfo = SiCDeepCopyHelper.DeepCopy(this.ItemInfo);
        }
    }
}
