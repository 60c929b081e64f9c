/*
 * Adapts a detail-level item for the side panel. The item is shown as a radio button and
 * identified by its detail level, and FillResponseData writes that level into the outgoing
 * message. Update copies the level and the mill-mode feedback into ItemInfo, then raises change
 * notifications for ToolTip and IsToolTipAvailable, so the tooltip text, looked up from the
 * feedback value, follows the latest data.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Adaptert das SidePanelAdaptertInfo Item für Detail-Level
    /// </summary>
    internal class SiCDetailLevelAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSDetailLevel>
    {
        /// <inheritdoc/>
        public override SiESelectionTargetKind SelectionTargetKind { get => SiESelectionTargetKind.DetailLevel; }

        /// <inheritdoc/>
        public override object ToolTip
        {
            get
            {
                string tooltip = null;
                // A feedback value equal to the enum default means there is no feedback, so no
                // tooltip text is built and null is returned.
                if (ItemInfo.eMillModeFeedback != default)
                {
                    tooltip = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillModeFeedback, default /* default causes all languages loaded... because of things that do not even require strings...  */);
                }

                return tooltip;
            }
        }

        /// <inheritdoc/>
        public override bool IsToolTipAvailable
        {
            get
            {
                // Uses the same test as ToolTip, so a tooltip is reported as available whenever
                // feedback text exists; otherwise the base class decides.
                if (ItemInfo.eMillModeFeedback != default)
                {
                    return true;
                }

                return base.IsToolTipAvailable;
            }
        }

        /// <summary>
        /// Konstruktor der SiCDetailLevelAdapterViewModel Datenklasse
        /// </summary>
        /// <param name="itemInfo">Selection-List item</param>
        public SiCDetailLevelAdapterViewModel(SiSDetailLevel itemInfo)
            : base(itemInfo)
        {
        }

        /// <inheritdoc/>
        protected override object GetIdentifier(SiSDetailLevel info) => info.eDetailLevel;

        /// <inheritdoc/>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        /// <inheritdoc/>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus = null, SiSRangeInfo newRangeInfo = null)
        {
            // Only the detail level is written; the selection status and range arguments are
            // ignored.
            responseData.m_eDetailLevel = ItemInfo.eDetailLevel;
        }

        /// <inheritdoc/>
        public override void Update(SiSDetailLevel updateInfo)
        {
            base.Update(updateInfo);

            if (updateInfo.eDetailLevel != ItemInfo.eDetailLevel)
            {
                ItemInfo.eDetailLevel = updateInfo.eDetailLevel;
            }

            if (updateInfo.eMillModeFeedback != ItemInfo.eMillModeFeedback)
            {
                ItemInfo.eMillModeFeedback = updateInfo.eMillModeFeedback;
            }

            // Raised after every update because both getters read eMillModeFeedback, which may
            // have just changed.
            OnPropertyChanged(nameof(ToolTip));
            OnPropertyChanged(nameof(IsToolTipAvailable));
        }
    }
}
