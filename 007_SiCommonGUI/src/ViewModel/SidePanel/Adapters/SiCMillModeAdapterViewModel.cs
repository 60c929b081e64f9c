/*
 * Adapts a mill-mode info record to a side-panel list item, shown as a radio button. The record's
 * mill mode serves as its identifier and is what the response carries. A tooltip exists only when
 * the record's feedback is not None, and it is looked up as a string resource keyed by that
 * feedback. Update copies a changed mode and feedback into the held record, then notifies both
 * tooltip properties so bound views re-read them.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    internal class SiCMillModeAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMillModeInfo>
    {
        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.MillMode;

        public override object ToolTip
        {
            get
            {
                string tooltip = null;

                // With no feedback the getter returns null, not an empty string.
                if (ItemInfo.eMillModeFeedback != EMillModeFeedback.None)
                {
                    tooltip = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillModeFeedback);
                }

                return tooltip;
            }
        }

        public override bool IsToolTipAvailable
        {
            get
            {
                if (ItemInfo.eMillModeFeedback != EMillModeFeedback.None)
                {
                    return true;
                }

                // Without feedback, whether a tooltip shows is left to the base class.
                return base.IsToolTipAvailable;
            }
        }

        public SiCMillModeAdapterViewModel(SiSMillModeInfo itemInfo)
            : base(itemInfo, "IDS_{0}", "IDI_{0}32")
        {
        }

        protected override object GetIdentifier(SiSMillModeInfo info)
        {
            return info.eMillMode;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        /// <inheritdoc />
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_eMillMode = ItemInfo.eMillMode;
        }

        public override void Update(SiSMillModeInfo updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.eMillMode != ItemInfo.eMillMode)
            {
                ItemInfo.eMillMode = updateInfo.eMillMode;
            }

            if (updateInfo.eMillModeFeedback != ItemInfo.eMillModeFeedback)
            {
                ItemInfo.eMillModeFeedback = updateInfo.eMillModeFeedback;
            }

            // Raised on every Update call, even if neither field changed, because both tooltip
            // properties derive from the feedback.
            OnPropertyChanged("ToolTip");
            OnPropertyChanged("IsToolTipAvailable");
        }
    }

}
