/*
 * Adapts a mill-options record to the side panel. Text and icon are resources looked up by the
 * option value. For the two neck-control options, the description also lists the top and bottom
 * bur names unless the record asks for burs to be shown as details. Separate properties expose the
 * bur names and their conditions. The record's item type picks a check box or a radio button view
 * model, and the response carries the option and the new selection state. Update replaces the held
 * record and notifies compact-view visibility only when the update supplies a value for it.
 */
using System;
using System.Windows.Media;
using NLog;
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Items;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    internal class SiCMillOptionsAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSMillOptionsInfo>
    {
        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.MillOptions;

        public override string Description
        {
            get
            {
                switch (ItemInfo.eMillOptions)
                {
                    // The TES choices use the plain key pattern with no side-panel prefix.
                    case EMillOptions.Dont_use_TES:
                    case EMillOptions.Use_TES:
                        return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillOptions);
                    case EMillOptions.LiveNeckControl_On:
                    case EMillOptions.LiveNeckControl_Off:
                        // Comparing with true treats a null flag like false, so the bur names are
                        // appended unless the flag is exactly true; with Top and Bottom as names
                        // this gives the option text, a new line, then "Top, Bottom".
                        if (ItemInfo.m_tsShowBursAsDetails != true)
                        {
                            return SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", ItemInfo.eMillOptions)
                                + Environment.NewLine
                                + ItemInfo.sTopBur + ", " + ItemInfo.sBottomBur;
                        }

                        return SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", ItemInfo.eMillOptions);
                }

                // Any other option value is logged and falls back to the same key pattern as the
                // TES cases.
                LogManager.GetCurrentClassLogger().Debug("Unhandled mill option");
                return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.eMillOptions);
            }
        }

        public override ImageSource Icon => SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", ItemInfo.eMillOptions);

        public override object ToolTip
        {
            get
            {
                // The placeholder text is passed along with the option to the disabled-text
                // resource lookup.
                string clipboardText = "[...]";
                // Only a disabled Dont_use_TES option gets a tooltip, matching the check in
                // IsToolTipAvailable; every other case returns an empty string.
                if (IsEnabled == false && ItemInfo.eMillOptions == EMillOptions.Dont_use_TES)
                {
                    return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}_Disabled", ItemInfo.eMillOptions, clipboardText);
                }

                return string.Empty;
            }
        }

        /// <inheritdoc />
        public override bool IsToolTipAvailable
        {
            get
            {
                if (IsEnabled == false && ItemInfo.eMillOptions == EMillOptions.Dont_use_TES)
                {
                    return true;
                }

                return false;
            }
        }

        public string TopBurName
        {
            get
            {
                // The trailing comma and space let a view place the two names side by side as
                // "Top, Bottom".
                return ItemInfo.sTopBur + ", ";
            }
        }

        public string BottomBurName
        {
            get
            {
                return ItemInfo.sBottomBur;
            }
        }

        public double TopBurCondition
        {
            get
            {
                return ItemInfo.m_dTopBurCondtion;
            }
        }

        public double BottomBurCondition
        {
            get
            {
                return ItemInfo.m_dBottomBurCondiiton;
            }
        }

        /// <inheritdoc />
        public override bool IsVisibleInCompactView => ItemInfo.m_isCompactViewItem ?? false;

        public SiCMillOptionsAdapterViewModel(SiSMillOptionsInfo itemInfo)
            : base(itemInfo)
        {
        }

        protected override object GetIdentifier(SiSMillOptionsInfo info)
        {
            // The identifier is the enum's name as a string rather than the enum value itself.
            return info.eMillOptions.ToString();
        }

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Any item type other than CheckBox falls back to a radio button.
            if (ItemInfo.eMillOptionsItemType == SiEMillOptionsItemType.CheckBox)
            {
                return new SiCCheckBoxViewModel(this);
            }
            else
            {
                return new SiCRadioButtonViewModel(this);
            }
        }

        /// <inheritdoc />
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_eMillOptions = ItemInfo.eMillOptions;
            // A null selection status is passed through unchanged.
            responseData.isSelected = newSelectionStatus;
        }

        public override void Update(SiSMillOptionsInfo updateInfo)
        {
            base.Update(updateInfo);
            // ItemInfo is swapped for the incoming record, so every property reads the new values
            // after this.
            ItemInfo = updateInfo;

            // Compact-view visibility is notified only when the update carries a value for it;
            // otherwise nothing is raised for it.
            if (updateInfo.m_isCompactViewItem.HasValue == true)
            {
                SetField(ref ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, nameof(IsVisibleInCompactView));
            }
        }
    }

}
