/*
 * Wraps a side panel item info record so the side panel can bind to it, reading tooltips, icon
 * overlay, toggle state and layout flags from the record and treating null flags as false.
 * GetSidePanelItemVM builds the concrete item view model: a legend bar for the legend bar type,
 * otherwise a dynamic view model configured from the record's toggle, slider, checkbox, radio
 * button and forced-icon flags. Update merges an incoming record into the held one field by field,
 * copying only values that are set (non-null, or not Undefined) and raising change notifications
 * for the bound properties. FillResponseData returns a deep copy that carries the requested
 * selection and range values.
 */
namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    using VelleVan.Consts;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.ViewModel.SidePanel.Items;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Adapter for side panel item info externally passed to SL application.
    /// </summary>
    public class SiCSidePanelItemInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSSidePanelItemInfo>
    {
        public override SiESelectionTargetKind SelectionTargetKind { get { return SiESelectionTargetKind.eSTK_SidePanelItem; } }

        public override SiSRangeInfo RangeInfo
        {
            get { return this.ItemInfo.m_rangeInfo; }
        }

        /// <summary>
        /// GetValueOrDefault turns a null toggle value into false, so this nullable property never
        /// returns null.
        /// </summary>
        public override bool? IsChecked { get { return this.ItemInfo.m_toggleValue.GetValueOrDefault(); } }

        public override bool IsVisibleInCompactView
        {
            get { return (ItemInfo.m_isCompactViewItem ?? false); }
        }

        public override string ToolTip
        {
            get
            {
                string tooltip = null;
                // The enabled state decides which tooltip field is consulted. For example, a
                // disabled item whose disabled tooltip is Undefined gets base.ToolTip even when
                // m_eToolTip is set.
                if (this.IsEnabled)
                {
                    // Undefined and Ignore both mean "no specific tooltip", leaving tooltip null
                    // so the base tooltip is used.
                    if (this.ItemInfo.m_eToolTip != SiESidePanelItemToolTip.eSidePanelItemToolTip_Undefined && this.ItemInfo.m_eToolTip != SiESidePanelItemToolTip.eSidePanelItemToolTip_Ignore)
                    {
                        tooltip = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", this.ItemInfo.m_eToolTip);
                    }
                }
                else
                {
                    if (this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Undefined && this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Ignore)
                    {
                        tooltip = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", this.ItemInfo.m_eDisabledToolTip);
                    }
                }

                return tooltip ?? base.ToolTip;
            }
        }

        /// <summary>
        /// Must stay in step with ToolTip: it checks the same field for the same enabled state,
        /// then falls back to the base answer.
        /// </summary>
        public override bool IsToolTipAvailable
        {
            get
            {
                var res = false;
                if (this.IsEnabled)
                {
                    res = (this.ItemInfo.m_eToolTip != SiESidePanelItemToolTip.eSidePanelItemToolTip_Undefined && this.ItemInfo.m_eToolTip != SiESidePanelItemToolTip.eSidePanelItemToolTip_Ignore);
                }
                else
                {
                    res = (this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Undefined && this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Ignore);
                }

                if(!res)
                {
                    res = base.IsToolTipAvailable;
                }

                return res;
            }
        }

        /// <summary>
        /// Gets the icon overlay.
        /// </summary>
        /// <value>
        /// The icon overlay.
        /// </value>
        public override object IconOverlay
        {
            get
            {
                var ret = Converters.SiCAddonIconTypeToAddOnConverterExtension.Convert(this.ItemInfo.m_eAddonIcon);
                return ret;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the represented item is that is already provides some kind of an icon.
        /// </summary>
        /// <value>
        /// <c>true</c> if the item provides its own icon; otherwise, <c>false</c>.
        /// </value>
        public override bool ProvidesIcon
        {
            get
            {
                // An item provides its own icon only when an addon icon is set to something other
                // than Undefined or NoAddon.
                return this.ItemInfo.m_eAddonIcon != SiEAddonIconType.eAddonIconType_Undefined && this.ItemInfo.m_eAddonIcon != SiEAddonIconType.eAddonIconType_NoAddon;
            }
        }

        public override bool IsSeparatorHidden
        {
            get
            {
                // A null flag means the separator is shown.
                return this.ItemInfo.m_tsIsSeparatorHidden ?? false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSidePanelItemInfoAdapterViewModel" /> class.
        /// </summary>
        public SiCSidePanelItemInfoAdapterViewModel(SiSSidePanelItemInfo itemInfo) : base(itemInfo) { }

        /// <summary>
        /// Gets the model based unique identifier.
        /// </summary>
        /// <param name="info">Information used to calculate the identifier.</param>
        /// <returns>Unique identifier.</returns>
        protected override object GetIdentifier(SiSSidePanelItemInfo info)
        {
            // The item type alone identifies the item, so two records with the same type are
            // treated as the same item.
            return info.m_eSidePanelItemType;
        }

        /// <summary>
        ///Gets the side panel item view model for the represented info adapter.
        ///</summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Each optional flag counts as false when the record leaves it null.
            bool hasToggle = (ItemInfo.m_hasToggle ?? false);
            bool hasSlider = (ItemInfo.m_hasSlider ?? false);
            bool isCheckbox = (ItemInfo.m_isCheckbox ?? false);
            bool isRadioButton = (ItemInfo.m_isRadioButton ?? false);
            bool tsForceIconDisplay = (ItemInfo.m_tsForceIconDisplay ?? false);

            // The legend bar type ignores all the flags read above; every other type gets a
            // dynamic view model built from them.
            switch (ItemInfo.m_eSidePanelItemType)
            {
                case SiESidePanelItemType.eSPIT_Legend_Bar:
                    {
                        var result = new SiCLegendBarViewModel(this);
                        return result;
                    }
                default:
                    {
                        var spi_common = new SiCDynamicViewModel(this, hasToggle, hasSlider,
                             isCheckbox, isRadioButton, tsForceIconDisplay);
                        return spi_common;
                    }
            }
        }

        /// <summary>
        ///Updates the model with the given received information.
        ///</summary>
        public override void Update(SiSSidePanelItemInfo updateInfo)
        {
            // Base fields are merged first; the steps below then copy only the fields this record
            // type adds.
            base.Update(updateInfo);

            // A range is taken only when present and its action is not Undefined, so an update
            // that carries an empty range keeps the current one.
            if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.eMA_Undefined)
            {
                this.SetField(ref this.ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, "RangeInfo");
            }

            if (updateInfo.m_toggleValue != null)
            {
                this.SetField(ref this.ItemInfo.m_toggleValue, updateInfo.m_toggleValue, "IsChecked");
            }

            // The four layout flags are stored without a change notification; they are only read
            // in GetSidePanelItemVM, so they affect view models built after this update.
            if (updateInfo.m_hasToggle != null)
            {
                this.ItemInfo.m_hasToggle = updateInfo.m_hasToggle;
            }

            if (updateInfo.m_hasSlider != null)
            {
                this.ItemInfo.m_hasSlider = updateInfo.m_hasSlider;
            }

            if (updateInfo.m_isCheckbox != null)
            {
                this.ItemInfo.m_isCheckbox = updateInfo.m_isCheckbox;
            }

            if (updateInfo.m_isRadioButton != null)
            {
                this.ItemInfo.m_isRadioButton = updateInfo.m_isRadioButton;
            }

            if (updateInfo.m_isCompactViewItem != null)
            {
                this.SetField(ref this.ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, "IsVisibleInCompactView");
            }

            if (updateInfo.m_eAddonIcon != SiEAddonIconType.eAddonIconType_Undefined)
            {
                this.ItemInfo.m_eAddonIcon = updateInfo.m_eAddonIcon;
                this.OnPropertyChanged("IconOverlay");
            }

            // The two tooltip fields are checked independently, so one update may change both and
            // raise each notification twice.
            if (updateInfo.m_eToolTip != SiESidePanelItemToolTip.eSidePanelItemToolTip_Undefined)
            {
                this.ItemInfo.m_eToolTip = updateInfo.m_eToolTip;

                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }

            if (updateInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Undefined)
            {
                this.ItemInfo.m_eDisabledToolTip = updateInfo.m_eDisabledToolTip;

                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }

            // Null means "not sent" and keeps the current value.
            if (updateInfo.m_tsIsSeparatorHidden != null)
            {
                this.ItemInfo.m_tsIsSeparatorHidden = updateInfo.m_tsIsSeparatorHidden;
                this.OnPropertyChanged("IsSeparatorHidden");
            }
        }

        /// <summary>
        ///Fills the response with represented info adapter values.
        ///</summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // The copy keeps the changes below from reaching the held record.
            responseData.m_SidePanelItemInfo = SiCDeepCopyHelper.DeepCopy(this.ItemInfo);
            // A null selection status leaves the copy's toggle value as it currently is.
            if(newSelectionStatus != null)
            {
                responseData.m_SidePanelItemInfo.m_toggleValue = newSelectionStatus;
            }

            if (newRangeInfo != null)
            {
                // The new range is also copied, so the response does not share the caller's
                // object.
                responseData.m_SidePanelItemInfo.m_rangeInfo = SiCDeepCopyHelper.DeepCopy(newRangeInfo);
            }
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // ToolTip and IsToolTipAvailable both depend on IsEnabled, so a change of IsEnabled
            // re-raises them; those nested calls pass other names and do not recurse further.
            if (propertyName == "IsEnabled")
            {
                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }
        }
    }
}
