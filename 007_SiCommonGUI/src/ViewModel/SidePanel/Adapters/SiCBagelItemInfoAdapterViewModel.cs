namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    using VelleVan.Consts;
    using SiCommonGUI.Desgin.Interfaces;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.ViewModel.SidePanel.Items;
    using System;
    using System.Text;

    /// <summary>
    /// Adapter for bagel icon (sot) info externally passed to SL application.
    /// </summary>
    public class SiCBagelItemInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSBagelItemInfo>
    {
        public override SiSRangeInfo RangeInfo { get { return ItemInfo.m_rangeInfo; } }

        public override object ToolTip
        {
            get
            {
                // The disabled tooltip applies only while disabled. Otherwise the normal tooltip
                // is used, then the base.
                if (this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Undefined && this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Ignore && !this.IsEnabled)
                {
                    return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", this.ItemInfo.m_eDisabledToolTip);
                }
                else if (this.ItemInfo.m_eToolTip != SiEToolTip.eToolTip_Undefined && this.ItemInfo.m_eToolTip != SiEToolTip.eToolTip_Ignore)
                {
                    return SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", this.ItemInfo.m_eToolTip);
                }

                return base.ToolTip;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ISiIListItemInfoAdapterViewModel" /> has tool tip.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has a tool tip; otherwise, <c>false</c>.
        /// </value>
        public override bool IsToolTipAvailable
        {
            get
            {
                // Same conditions as ToolTip, so availability is true exactly when ToolTip returns
                // a specific text.
                if ((this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Undefined && this.ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Ignore && !this.IsEnabled)
                    || (this.ItemInfo.m_eToolTip != SiEToolTip.eToolTip_Undefined && this.ItemInfo.m_eToolTip != SiEToolTip.eToolTip_Ignore))
                {
                    return true;
                }

                return base.IsToolTipAvailable;
            }
        }

        public override bool IsVisibleInCompactView
        {
            get { return (ItemInfo.m_isCompactViewItem ?? false); }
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
        /// Initializes a new instance of the <see cref="SiCBagelItemInfoAdapterViewModel" /> class.
        /// </summary>
        public SiCBagelItemInfoAdapterViewModel(SiSBagelItemInfo itemInfo)
            : base(itemInfo, "IDS_{0}", "IDI_{0}32") { }

        /// <summary>
        /// Gets the model based unique identifier.
        /// </summary>
        /// <param name="info">Information used to calculate the identifier.</param>
        /// <returns>Unique identifier.</returns>
        protected override object GetIdentifier(SiSBagelItemInfo info)
        {
            return info.m_eBagelItemType;
        }

        /// <summary>
        ///Gets the side panel item view model for the represented info adapter.
        ///</summary>
        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            return new SiCRadioButtonViewModel(this);
        }

        /// <summary>
        ///Updates the model with the given received information.
        ///</summary>
        public override void Update(SiSBagelItemInfo updateInfo)
        {
            base.Update(updateInfo);

            // An update that carries a disabled tooltip skips the normal tooltip, so each field
            // must be sent in its own update.
            if (updateInfo.m_eDisabledToolTip != SiEDisabledToolTip.eSPITDT_Undefined)
            {
                this.ItemInfo.m_eDisabledToolTip = updateInfo.m_eDisabledToolTip;

                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }
            else if (updateInfo.m_eToolTip != SiEToolTip.eToolTip_Undefined)
            {
                this.ItemInfo.m_eToolTip = updateInfo.m_eToolTip;

                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }

            if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.eMA_Undefined)
            {
                this.SetField(ref this.ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, "RangeInfo");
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
        }

        /// <summary>
        ///Fills the response with represented info adapter values.
        ///</summary>
        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            responseData.m_BagelItemInfo =  SiCDeepCopyHelper.DeepCopy(this.ItemInfo);
            // Always assigned, so a null status clears isSelected in the response rather than
            // keeping the copied value.
            responseData.m_BagelItemInfo.isSelected = newSelectionStatus;
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The tooltip choice depends on IsEnabled, so both tooltip properties are refreshed
            // when it changes.
            if (propertyName == "IsEnabled")
            {
                this.OnPropertyChanged("ToolTip");
                this.OnPropertyChanged("IsToolTipAvailable");
            }
        }
    }
}
