/*
 * Adapts a treatment step for the side panel list. A step is identified by its type and number,
 * drawn by SiCTreatmentStepViewModel, and carries a text tooltip, an add-on icon and one model
 * view model per jaw. Update merges incoming info, skipping empty or ignore-marked tooltips and a
 * None add-on, and always refreshes both jaws. CompareTo sorts before-treatment steps ahead of the
 * others and after-treatment steps behind them. FillResponseData sends a deep copy of the step,
 * with an optional new selection state.
 */
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    public class SiCTreatmentStepInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSTreatmentStepInfo>
    {
        public override object ToolTip
        {
            get
            {
                // The step's own text wins; when it is empty or the ignore marker, the base
                // tooltip is used, matching IsToolTipAvailable below.
                if (string.IsNullOrEmpty(this.ItemInfo.m_sToolTip) || SiSStringTemplates.IsIgnore(this.ItemInfo.m_sToolTip))
                    return base.ToolTip;
                else
                    return this.ItemInfo.m_sToolTip;
            }
        }

        public override bool IsToolTipAvailable
        {
            get
            {
                return (!string.IsNullOrEmpty(this.ItemInfo.m_sToolTip) && !SiSStringTemplates.IsIgnore(this.ItemInfo.m_sToolTip)) || base.IsToolTipAvailable;
            }
        }

        public SiEAddonIconType AddonIcon
        {
            get
            {
                return this.ItemInfo.m_eAddon;
            }
        }

        /// <summary>
        /// Both jaw view models are created once in the constructor and only updated in place
        /// afterwards, so bindings keep the same instances.
        /// </summary>
        public SiCModelBasedViewModel<SiSItemInfoBase> LowerJaw
        {
            get;
            private set;   
        }

        public SiCModelBasedViewModel<SiSItemInfoBase> UpperJaw
        {
            get;
            private set;
        }


        public bool IsBeforeTreatment => this.ItemInfo.m_eTreatmentStepType == SiETreatmentStepType.BeforeTreatment;

        public bool IsAfterTreatment => this.ItemInfo.m_eTreatmentStepType == SiETreatmentStepType.AfterTreatment;

        public int StepNumber => this.ItemInfo.m_iStepNumber;

        public SiCTreatmentStepInfoAdapterViewModel(SiSTreatmentStepInfo itemInfo) : 
            base(itemInfo, "IDS_{0}", "IDI_{0}32")
        {
            LowerJaw = new SiCModelBasedViewModel<SiSItemInfoBase>();
            UpperJaw = new SiCModelBasedViewModel<SiSItemInfoBase>();
        }

        protected override object GetIdentifier(SiSTreatmentStepInfo info)
        {
            // For example, a BeforeTreatment step numbered 3 gets the key "BeforeTreatment_3".
            return info.m_eTreatmentStepType.ToString() + "_" + info.m_iStepNumber.ToString();
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCTreatmentStepViewModel(this);
        }

        public override void Update(SiSTreatmentStepInfo updateInfo)
        {
            base.Update(updateInfo);

            if(!string.IsNullOrEmpty(updateInfo.m_sToolTip) && !SiSStringTemplates.IsIgnore(updateInfo.m_sToolTip))
            {
                this.ItemInfo.m_sToolTip = updateInfo.m_sToolTip;

                this.OnPropertyChanged(nameof(this.ToolTip));
                this.OnPropertyChanged(nameof(this.IsToolTipAvailable));
            }

            // None counts as "no change", so an update cannot clear an existing add-on icon back
            // to None.
            if (updateInfo.m_eAddon != SiEAddonIconType.None)
            {
                this.ItemInfo.m_eAddon = updateInfo.m_eAddon;
                this.OnPropertyChanged(nameof(this.AddonIcon));
            }

            // Unlike the other fields, both jaws are passed on for every update, with no ignore
            // check here.
            this.LowerJaw.Update(updateInfo.m_lowerJaw, true);
            this.UpperJaw.Update(updateInfo.m_upperJaw, true);
        }

        public override int CompareTo(SiIListItemInfoAdapterViewModel other)
        {
            // An item that is not a treatment step counts as neither before nor after.
            bool otherIsBeforeTreatment = false;
            bool otherIsAfterTreatment = false;

            if(other is SiCTreatmentStepInfoAdapterViewModel otherStep)
            {
                otherIsBeforeTreatment = otherStep.IsBeforeTreatment;
                otherIsAfterTreatment = otherStep.IsAfterTreatment;
            }

            // Two steps of the same kind, or of neither kind, keep the base order. Otherwise "this
            // is before" is checked first, so a before step sorts ahead of an after step.
            if (this.IsBeforeTreatment == otherIsBeforeTreatment && this.IsAfterTreatment == otherIsAfterTreatment)
                return base.CompareTo(other);

            // Example: this is a before step and other is an after step, giving -1. A step of
            // neither kind also returns -1 against an after step.
            if (this.IsBeforeTreatment || otherIsAfterTreatment)
                return -1;

            // Example: this is a step of neither kind and other is a before step, giving 1, so
            // before steps lead.
            if (this.IsAfterTreatment || otherIsBeforeTreatment)
                return 1;

            return base.CompareTo(other);
        }

        public override void FillResponseData(VelleVan.Consts.SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, VelleVan.Consts.SiSRangeInfo newRangeInfo)
        {
            // The response gets a copy, so setting isSelected below does not change this adapter's
            // stored ItemInfo.
            responseData.m_TreatmentStepInfo = SiCDeepCopyHelper.DeepCopy(this.ItemInfo);

            // A null status leaves the copied selection state unchanged.
            if (newSelectionStatus.HasValue)
            {
                responseData.m_TreatmentStepInfo.isSelected = newSelectionStatus.Value;
            }
        }
    }
}
