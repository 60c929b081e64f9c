/*
 * Presents a detail level as a radio button whose identity is the detail level value and whose
 * tooltip comes from an optional mill-mode feedback value. Responses carry only the detail level.
 * Update copies both values from the incoming info, then raises notifications for the two derived
 * tooltip properties.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    class SiCDetailLevelAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSDetailLevel>
    {
        #region Properties
        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.DetailLevel;

        /// <summary>
        /// Returns null when the feedback is UNDEFINED; otherwise looks up the IDS_{0} resource
        /// keyed by the feedback value's name.
        /// </summary>
        public override string ToolTip
        {
            get
            {
                string retVal = null;

                if (ItemInfo.eMillModeFeedback != EMillModeFeedback.UNDEFINED)
                {
                    retVal = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillModeFeedback);
                }
                return retVal;
            }
        }

        /// <summary>
        /// A defined feedback always makes a tooltip available; otherwise the base rule decides.
        /// </summary>
        public override bool IsToolTipAvailable
        {
            get
            {
                if (ItemInfo.eMillModeFeedback != EMillModeFeedback.UNDEFINED)
                {
                    return true;
                }
                else
                {
                    return base.IsToolTipAvailable;
                }
            }
        }

        #endregion
        #region Constructor

        public SiCDetailLevelAdapterViewModel(SiSDetailLevel itemInfo) 
            : base(itemInfo)
        {
        }

        #endregion
        #region public

        protected override object GetIdentifier(SiSDetailLevel info)
        {
            return info.eDetailLevel;
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_eDetailLevel = ItemInfo.eDetailLevel;
        }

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

            // ToolTip and IsToolTipAvailable are computed from ItemInfo and have no stored value,
            // so both notifications are raised after every update, even when neither field
            // changed.
            OnPropertyChanged(nameof(ToolTip));
            OnPropertyChanged(nameof(IsToolTipAvailable));
        }
        #endregion
    }
}
