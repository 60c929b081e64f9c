/*
 * Shows a read-only label and value pair in the side panel, identified by its numeric ID.
 * Selecting it never changes the response message, so it only supplies its item view model and
 * identifier.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCSidePanelLabelValueAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSSidePanelLabelValueInfo>
    {
        #region Constructor

        public SiCSidePanelLabelValueAdapterViewModel(SiSSidePanelLabelValueInfo itemInfo)
            : base(itemInfo)
        {
        }

        #endregion
        #region public

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCLabelValueViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // this label is read only - no selection possible
        }

        /// <summary>
        /// The numeric ID serves as this item's identifier.
        /// </summary>
        protected override object GetIdentifier(SiSSidePanelLabelValueInfo info)
        {
            return info.m_iID;
        }
        #endregion
    }
}
