namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    using VelleVan.Consts;
    using SiCommonGUI.Converters;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.ViewModel.SidePanel.Items;
    using System;

    /// <summary>
    /// Adapter for <see cref="SiSTreatmentStepInfo"/> which is used to send out treatment step info to the SL.
    /// </summary>
    public class SiCTreatmentStepInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSTreatmentStepInfo>
    {
        public override object ToolTip
        {
            // A non-empty tooltip from the host wins unless it is the ignore template. Otherwise
            // the base tooltip, built from the "IDS_{0}" pattern, is used.
            get { return !String.IsNullOrEmpty(this.ItemInfo.m_sToolTip) && (!SiSStringTemplates.IsIgnore(this.ItemInfo.m_sToolTip)) ? this.ItemInfo.m_sToolTip : base.ToolTip; }
        }

        public override bool IsToolTipAvailable
        {
            // Must use the same test as ToolTip so availability and text stay consistent.
            get { return (!String.IsNullOrEmpty(this.ItemInfo.m_sToolTip) && (!SiSStringTemplates.IsIgnore(this.ItemInfo.m_sToolTip))) || base.IsToolTipAvailable; }
        }

        /// <summary>
        /// Gets the addon icon.
        /// </summary>
        public SiEAddonIconType AddonIcon
        {
            get { return ItemInfo.m_eAddon; }
        }

        /// <summary>
        /// Gets the lower jaw (model).
        /// </summary>
        /// <value>
        /// The lower jaw (model).
        /// </value>
        public SiCModelBasedViewModel<SiSItemInfoBase> LowerJaw { get; private set; }

        /// <summary>
        /// Gets the upper jaw (model).
        /// </summary>
        /// <value>
        /// The upper jaw (model).
        /// </value>
        public SiCModelBasedViewModel<SiSItemInfoBase> UpperJaw { get; private set; }

        /// <summary>
        /// Determines whether this is end tooth "before treatment" step or not.
        /// </summary>
        public bool IsBeforeTreatment { get { return ItemInfo.m_eTreatmentStepType.Equals(SiETreatmentStepType.eTST_BeforeTreatment); } }

        /// <summary>
        /// Determines whether this is end tooth "after treatment" step or not.
        /// </summary>
        public bool IsAfterTreatment { get { return ItemInfo.m_eTreatmentStepType.Equals(SiETreatmentStepType.eTST_AfterTreatment); } }

        /// <summary>
        /// Gets the step number
        /// </summary>
        public int StepNumber { get { return ItemInfo.m_iStepNumber; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCTreatmentStepInfoAdapterViewModel"/> class.
        /// </summary>
        public SiCTreatmentStepInfoAdapterViewModel(SiSTreatmentStepInfo itemInfo)
            : base(itemInfo, "IDS_{0}", "IDI_{0}32")
        {
            this.LowerJaw = new SiCModelBasedViewModel<SiSItemInfoBase>();
            this.UpperJaw = new SiCModelBasedViewModel<SiSItemInfoBase>();
        }

        /// <summary>
        /// Gets the model based unique identifier.
        /// </summary>
        /// <param name="info">Information used to calculate the identifier.</param>
        /// <returns>
        /// Unique identifier.
        /// </returns>
        protected override object GetIdentifier(SiSTreatmentStepInfo info)
        {
            // Type and step number together form the key, e.g. two regular steps 3 and 4 give
            // distinct keys "..._3" and "..._4".
            return info.m_eTreatmentStepType.ToString() + "_" + info.m_iStepNumber.ToString();
        }

        /// <summary>
        ///Gets the side panel item view model for the represented info adapter.
        ///</summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCTreatmentStepViewModel(this);
        }

        /// <summary>
        ///Updates the model with the given received information.
        ///</summary>
        public override void Update(SiSTreatmentStepInfo updateInfo)
        {
            base.Update(updateInfo);

            // An empty or ignore tooltip in an update keeps the current one instead of clearing
            // it.
            if (!String.IsNullOrEmpty(updateInfo.m_sToolTip) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sToolTip)))
            {
                this.ItemInfo.m_sToolTip = updateInfo.m_sToolTip;
                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }

            // Undefined means "no change", so an update cannot reset the addon to undefined.
            if (updateInfo.m_eAddon != SiEAddonIconType.eAddonIconType_Undefined)
            {
                this.ItemInfo.m_eAddon = updateInfo.m_eAddon;
                this.OnPropertyChanged("AddonIcon");
            }

            // The jaws are updated on every call, even when the update carries nothing else.
            this.LowerJaw.Update(updateInfo.m_lowerJaw);
            this.UpperJaw.Update(updateInfo.m_upperJaw);
        }

        /// <summary>
        /// The before-treatment step sorts first and the after-treatment step last. All other steps
        /// fall back to the base ordering.
        /// </summary>
        public override int CompareTo(SiIListItemInfoAdapterViewModel other)
        {
            var otherLowerJaw = false;
            var otherUpperJaw = false;

            var otherTreatmentStepInfo = other as SiCTreatmentStepInfoAdapterViewModel;
            if (otherTreatmentStepInfo != null)
            {
                otherLowerJaw = otherTreatmentStepInfo.IsBeforeTreatment;
                otherUpperJaw = otherTreatmentStepInfo.IsAfterTreatment;
            }

            if ((IsBeforeTreatment && otherLowerJaw) || (IsAfterTreatment && otherUpperJaw))
            {
                return 0;
            }

            // Also returns -1 when the other item is the after step, so this item sorts ahead of
            // it.
            if ((IsBeforeTreatment) || (otherUpperJaw))
            {
                return -1;
            }
            else if ((IsAfterTreatment) || (otherLowerJaw))
            {
                return 1;
            }
            else
            {
                return base.CompareTo(other);
            }
        }

        /// <summary>
        ///Fills the response with represented info adapter values.
        ///</summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_TreatmentStepInfo = SiCDeepCopyHelper.DeepCopy(this.ItemInfo);
            // A null status leaves the copied isSelected as it was.
            if (newSelectionStatus != null)
            {
                responseData.m_TreatmentStepInfo.isSelected = newSelectionStatus.Value;
            }
        }
    }
}
