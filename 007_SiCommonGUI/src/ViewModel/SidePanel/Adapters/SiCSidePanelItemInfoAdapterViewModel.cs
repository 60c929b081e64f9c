/*
 * Adapts one side panel item record for the selection list, turning its enum and nullable fields
 * into bindable properties such as tooltip, icon overlay, checked state and compact-view
 * visibility. GetSidePanelItemVM uses the item type and flag fields to pick the view model that
 * renders the item. Update merges a partial record into the held ItemInfo one field at a time. It
 * treats null or UNKNOWN values as "not sent" and raises change notifications for each property it
 * touches. FillResponseData returns a deep copy with the new selection and range applied, and
 * DoesInfoMatch pairs shortcut buttons by their ID.
 */
using VelleVan.Consts;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using SiCommonGUI.Resources.Controls.SidePanel.SidePanelItems;
using SiCommonGUI.ViewModel.SidePanel.Items;

using System.Runtime.CompilerServices;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
	// if added here, also extend methods GetSidePanelItemVM() and Update().
	// Additionally extend the enum SiESidePanelItemType
	public class SiCSidePanelItemInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<SiSSidePanelItemInfo>
	{
		#region Public properties

		public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.SiSTK_SIDEPANELITEM;

		public override SiSRangeInfo RangeInfo => ItemInfo.m_rangeInfo;
		/// <summary>
		/// A null toggle value reports false, so this property never yields an indeterminate null
		/// state.
		/// </summary>
		public override bool? IsChecked => ItemInfo.m_toggleValue ?? false;

		public override bool IsVisibleInCompactView => ItemInfo.m_isCompactViewItem ?? false;

		public override object ToolTip
		{
			get
			{
				string tooltip = null;
				// The enabled and disabled tooltips are separate enums, and IsEnabled picks which
				// one is used; NONE and UNKNOWN both mean no resource lookup.
				if (IsEnabled)
				{
					if (ItemInfo.m_eToolTip != SiESidePanelItemToolTip.SiSPITTT_NONE && ItemInfo.m_eToolTip != SiESidePanelItemToolTip.SiSPITTT_UNKNOWN)
					{
						tooltip = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.m_eToolTip);
					}
				}
				else
				{
					if (ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.SiSPITDTT_NONE && ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.SiSPITDTT_UNKNOWN)
					{
						tooltip = SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", ItemInfo.m_eDisabledToolTip);
					}
				}
				// The base tooltip is the fallback only when it is a string; any other base value
				// makes this return null.
				return tooltip ?? (base.ToolTip as string);
			}
		}

		public override bool IsToolTipAvailable
		{
			get
			{
				bool isToolTipAvailable;
				if (IsEnabled)
				{
					isToolTipAvailable = (ItemInfo.m_eToolTip != SiESidePanelItemToolTip.SiSPITTT_UNKNOWN
						&& ItemInfo.m_eToolTip != SiESidePanelItemToolTip.SiSPITTT_NONE);
				}
				else
				{
					isToolTipAvailable = (ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.SiSPITDTT_UNKNOWN
						&& ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.SiSPITDTT_NONE);
				}
				// This mirrors the choice made in ToolTip, falling back to the base answer when
				// the selected enum holds no tooltip, so the two properties stay consistent.
				if (!isToolTipAvailable)
					isToolTipAvailable = base.IsToolTipAvailable;

				return isToolTipAvailable;
			}
		}

		public override object IconOverlay
		{
			get
			{
				object result = SiCAddonIconTypeToAddOnConverterExtension.Convert(ItemInfo.m_eAddonIcon);
				return result;
			}
		}

		public override bool ProvidesIcon
		{
			get
			{
				// IconOverlay converts any value, but only a real addon icon, not NONE or UNKNOWN,
				// counts as providing one.
				var providesIcon = ((ItemInfo.m_eAddonIcon != SiEAddonIconType.SiAIT_UNKNOWN)
						&& (ItemInfo.m_eAddonIcon != SiEAddonIconType.SiAIT_NONE));
				return providesIcon;
			}
		}

		public override bool IsSeparatorHidden => ItemInfo.m_tsIsSeparatorHidden ?? false;
		public override SiESidePanelItemGroup SidePanelItemGroup => ItemInfo.m_eSidePanelItemGroup;
		/// <summary>
		/// Comparing with true makes a null flag read as false.
		/// </summary>
		public override bool ShowDisabledToolTip => ItemInfo.m_tsShowDisabledToolTip == true;

		#endregion

		#region c'tor

		public SiCSidePanelItemInfoAdapterViewModel(SiSSidePanelItemInfo itemInfo) : base(itemInfo)
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The item type is the identifier, so two shortcut buttons share it; DoesInfoMatch tells
		/// them apart by ID.
		/// </summary>
		protected override object GetIdentifier(SiSSidePanelItemInfo info) => info.m_eSidePanelItemType;

		public override SiCSidePanelItemViewModel GetSidePanelItemVM()
		{
			// Each nullable flag counts as false when it is null.
			bool isToggleItem = ItemInfo.m_hasToggle != null && ItemInfo.m_hasToggle.Value;
			bool isSliderItem = ItemInfo.m_hasSlider != null && ItemInfo.m_hasSlider.Value;
			bool isCheckbox = ItemInfo.m_isCheckbox != null && ItemInfo.m_isCheckbox.Value;
			bool isRadioButton = ItemInfo.m_isRadioButton != null && ItemInfo.m_isRadioButton.Value;
			bool forceIconDisplay = ItemInfo.m_tsForceIconDisplay != null && ItemInfo.m_tsForceIconDisplay.Value;

			switch (ItemInfo.m_eSidePanelItemType)
			{
				case SiESidePanelItemType.SiSPIT_LEGEND_BAR:
					return new SiCLegendBarViewModel(this);

				default:
					return new SiCDynamicViewModel(this, isToggleItem, isSliderItem, isCheckbox, isRadioButton, forceIconDisplay);
			}
		}

		public override void Update(SiSSidePanelItemInfo updateInfo)
		{
			base.Update(updateInfo);
			// A range with action NONE is ignored, so an update carrying it keeps the current
			// range.
			if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.SiEMA_NONE)
			{
				SetField(ref ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, "RangeInfo");
			}
			if (updateInfo.m_toggleValue != null)
			{
				SetField(ref ItemInfo.m_toggleValue, updateInfo.m_toggleValue, "IsChecked");
			}
			// The layout flags are copied without notification; in this class they are read only
			// in GetSidePanelItemVM, so a change shows when the view model is next built.
			if (updateInfo.m_hasToggle != null)
			{
				ItemInfo.m_hasToggle = updateInfo.m_hasToggle;
			}
			if (updateInfo.m_hasSlider != null)
			{
				ItemInfo.m_hasSlider = updateInfo.m_hasSlider;
			}
			if (updateInfo.m_isCheckbox != null)
			{
				ItemInfo.m_isCheckbox = updateInfo.m_isCheckbox;
			}
			if (updateInfo.m_isRadioButton != null)
			{
				ItemInfo.m_isRadioButton = updateInfo.m_isRadioButton;
			}
			if (updateInfo.m_isCompactViewItem != null)
			{
				SetField(ref ItemInfo.m_isCompactViewItem, updateInfo.m_isCompactViewItem, "IsVisibleInCompactView");
			}
			// UNKNOWN means "not sent", while NONE is a real value that clears the icon or
			// tooltip.
			if (updateInfo.m_eAddonIcon != SiEAddonIconType.SiAIT_UNKNOWN)
			{
				ItemInfo.m_eAddonIcon = updateInfo.m_eAddonIcon;
				OnPropertyChanged(nameof(IconOverlay));
			}
			// Both tooltip properties depend on either tooltip enum, so a change to either one
			// raises both.
			if (updateInfo.m_eToolTip != SiESidePanelItemToolTip.SiSPITTT_UNKNOWN)
			{
				ItemInfo.m_eToolTip = updateInfo.m_eToolTip;
				OnPropertyChanged(nameof(ToolTip));
				OnPropertyChanged(nameof(IsToolTipAvailable));
			}
			if (updateInfo.m_eDisabledToolTip != SiEDisabledToolTip.SiSPITDTT_UNKNOWN)
			{
				ItemInfo.m_eDisabledToolTip = updateInfo.m_eDisabledToolTip;
				OnPropertyChanged(nameof(ToolTip));
				OnPropertyChanged(nameof(IsToolTipAvailable));
			}
			if (updateInfo.m_tsShowDisabledToolTip != null)
			{
				ItemInfo.m_tsShowDisabledToolTip = updateInfo.m_tsShowDisabledToolTip.Value;
				OnPropertyChanged(nameof(ShowDisabledToolTip));
			}
			if (updateInfo.m_tsIsSeparatorHidden != null)
			{
				ItemInfo.m_tsIsSeparatorHidden = updateInfo.m_tsIsSeparatorHidden;
				OnPropertyChanged(nameof(IsSeparatorHidden));
			}
			if (updateInfo.m_eSidePanelItemGroup != SiESidePanelItemGroup.SiSPIG_UNKNOWN)
			{
				ItemInfo.m_eSidePanelItemGroup = updateInfo.m_eSidePanelItemGroup;
				OnPropertyChanged(nameof(SidePanelItemGroup));
			}
		}

		public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
		{
			// The deep copy lets the response be edited without touching the ItemInfo this adapter
			// holds.
			responseData.m_SidePanelItemInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
			if (newSelectionStatus != null)
			{
				responseData.m_SidePanelItemInfo.m_toggleValue = newSelectionStatus;
			}
			if (newRangeInfo != null)
			{
				responseData.m_SidePanelItemInfo.m_rangeInfo = SiCDeepCopyHelper.DeepCopy(newRangeInfo);
			}
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			// ToolTip and IsToolTipAvailable depend on IsEnabled, so they are re-raised; the
			// nested calls pass other names and stop there.
			if (propertyName == nameof(IsEnabled))
			{
				OnPropertyChanged(nameof(ToolTip));
				OnPropertyChanged(nameof(IsToolTipAvailable));
			}
		}

		public override bool DoesInfoMatch(SiSListItemInfoBase info)
		{
			SiSSidePanelItemInfo panelInfo = info as SiSSidePanelItemInfo;
			// Two shortcut buttons match only when their IDs match; every other pairing uses the
			// base rule.
			if (panelInfo != null
				&& panelInfo.m_eSidePanelItemType == SiESidePanelItemType.SiSPIT_SHORTCUT_BUTTON
				&& ItemInfo.m_eSidePanelItemType == SiESidePanelItemType.SiSPIT_SHORTCUT_BUTTON)
			{
				return panelInfo.m_iID == ItemInfo.m_iID;
			}
			return base.DoesInfoMatch(info);
		}

		#endregion
	}
}
