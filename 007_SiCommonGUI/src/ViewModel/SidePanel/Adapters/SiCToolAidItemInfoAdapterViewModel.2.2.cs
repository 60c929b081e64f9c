/*
 * Adapts a tool-aid item description for the side panel. It picks the item view model that matches
 * the item's type and function, merges partial updates into the stored item info while raising
 * property-change notifications, and fills response data when the user acts on the item. For
 * wheel-box items it also serves as the items provider: it exposes a collection view over the
 * option texts, and setting the selection stores the string and asks the current combo-box view
 * model to send a response. FillResponseData then copies that stored string into the response.
 * Update sets a flag while it runs, so selection writes caused by its own notifications are
 * ignored.
 */
#region uses

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using VelleVan.Consts;
using System.Linq;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo;

#endregion

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
	#region class

	public class SiCToolAidItemInfoAdapterViewModel<TToolAidItemInfo> : SiCListItemInfoAdapterViewModel<TToolAidItemInfo>, SiIItemsProvider where TToolAidItemInfo : SiSToolAidItemInfo
	{
		#region methods

		/// <summary>
		/// The items view is built here, so ItemsView is non-null from construction even when the
		/// item has no option list.
		/// </summary>
		public SiCToolAidItemInfoAdapterViewModel (TToolAidItemInfo itemInfo): base (itemInfo)
		{
			UpdateComboBoxItemsView ();
		}

		/// <summary>
		/// Gives the check state that a click would produce, without storing it: On becomes Off,
		/// Off becomes On, Undefined becomes Off, and any other value (such as None) becomes On.
		/// </summary>
		private SiEThreeStateCheckState GetNextThreeStateCheckState ()
		{
			switch (ItemInfo.m_eCheckState)
			{
				case SiEThreeStateCheckState.On:
					return SiEThreeStateCheckState.Off;
				case SiEThreeStateCheckState.Off:
					return SiEThreeStateCheckState.On;
				case SiEThreeStateCheckState.Undefined:
					return SiEThreeStateCheckState.Off;
			}
			return SiEThreeStateCheckState.On;
		}

		/// <summary>
		/// A null option list gives an empty view instead of null. Both notifications are raised so
		/// the combo box rebinds to the new list and re-selects m_sText within it.
		/// </summary>
		private void UpdateComboBoxItemsView ()
		{
			if (ItemInfo.m_aOptionTextList != null)
			{
				_comboBoxItemsView = new ListCollectionView (ItemInfo.m_aOptionTextList);
			}
			else
				_comboBoxItemsView = new ListCollectionView (Enumerable.Empty<string> ().ToList ());

			OnPropertyChanged ("ItemsView");
			OnPropertyChanged ("SelectedItem");
		}

		public override void Cleanup ()
		{
			base.Cleanup ();
			// Once the combo-box view model is dropped, later SelectedItem writes store the string
			// but send no response.
			_comboBoxVM = null;
		}

		/// <summary>
		/// Example: group "G1" with function Magnifier gives "G1_Magnifier". A null group, or one
		/// matching the ignore template, gives just "Magnifier".
		/// </summary>
		protected override object GetIdentifier (TToolAidItemInfo info)
		{
			string groupID = String.Empty;
			if (info.m_sGroupID != null && !SiSStringTemplates.IsIgnore (info.m_sGroupID))
				groupID = info.m_sGroupID + "_";

			groupID += info.m_eToolAidFunction.ToString ();
			return groupID;
		}

		public override SiCSidePanelItemViewModel GetSidePanelItemVM ()
		{
			// Reset first, so only the two wheel-box cases below leave a combo-box view model for
			// SelectedItem to respond through.
			_comboBoxVM = null;

			// Arrow functions get the insertion-axis view only while isVisible is true; otherwise
			// they fall through to the type-based choice.
			if ((ItemInfo.m_eToolAidFunction == SiEToolAidFunction.arrow_down || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.arrow_up)
				&& ItemInfo.isVisible == true)
			{
				return new SiCInsertionAxisViewModel (this);
			}

			if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.Magnifier)
				return new SiCMagnifierViewModel (this);

			// Only headers with one of these FLAT functions get the info-header view. Other
			// headers reach the Header case of the switch below.
			if (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.Header &&
				(ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_HeaderWithInfoButton ||
				ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_HeaderWithColorIndicator ||
				ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_RoundedHeader ||
				ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_HeaderWithInfoButton_Addon ||
				ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_HeaderWithColorIndicator_Addon ||
				ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_RoundedHeader_Addon ||
				ItemInfo.m_eToolAidFunction == SiEToolAidFunction.FLAT_HeaderWithInfoButtonAndColorIndicator))
			{
				var returnValue = new SiCInfoHeaderViewModel (this);
				returnValue.IsYellowHeader = ItemInfo.m_bHighlight;
				return returnValue;
			}
			else
			{
				Geometry iconGeometry = null;

				// For these functions under a FLAT style, the resource key is the function name
				// with "eTAF" replaced by "FLAT", e.g. eTAF_Scan_Position looks up
				// FLAT_Scan_Position. A missing resource leaves the geometry null.
				bool isFLATtaf = ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_MPRPTP_Arch || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_MPRPTP_Position ||
					ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_Scan_Position || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_IconScan ||
					ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_IconMPRP;

				if (isFLATtaf && (SiCThemeSettings.CurrentControlStyle == EControlStyle.FLAT || SiCThemeSettings.CurrentControlStyle == EControlStyle.FLATOnDark))
					iconGeometry = Application.Current.TryFindResource (ItemInfo.m_eToolAidFunction.ToString ().Replace ("eTAF","FLAT")) as Geometry;

				// The geometry found above is applied only to the three button kinds; the other
				// view models ignore it.
				switch (ItemInfo.m_eToolAidItemType)
				{
					case SiEToolAidItemType.ToggleButton:
						return new SiCButtonViewModel (this, false, false, false) { IconGeometry = iconGeometry };
					case SiEToolAidItemType.ToggleImageButton:
						return new SiCButtonViewModel (this, true, false, false) { IconGeometry = iconGeometry };
					case SiEToolAidItemType.ToggleButtonWithTwoLines:
						return new SiCButtonViewModel (this, false, true, false) { IconGeometry = iconGeometry };
					case SiEToolAidItemType.CheckBox:
						return new SiCCheckBoxViewModel (this);
					case SiEToolAidItemType.Header:
						var returnValue = new SiCHeaderViewModel (this);
						returnValue.IsYellowHeader = ItemInfo.m_bHighlight;
						return returnValue;
					case SiEToolAidItemType.EditableHeader:
						var returnValue2 = new SiCEditableHeaderViewModel (this);
						returnValue2.IsYellowHeader = ItemInfo.m_bHighlight;
						return returnValue2;
					case SiEToolAidItemType.RadioButton:
						return new SiCRadioButtonViewModel (this);
					case SiEToolAidItemType.Slider_With_3D_Toggle_Button:
						return new SiCToggleButtonWithSliderViewModel (this);
					case SiEToolAidItemType.RadioButtonTextOnly:
						return new SiCRadioButtonTextOnlyViewModel (this);
					case SiEToolAidItemType.Slider_Showing_Value:
						return new SiCSidePanelItemSliderViewModel (this) { IsTextOnlySlider = true };
					case SiEToolAidItemType.Slider:
						return new SiCSidePanelItemSliderViewModel (this);
					case SiEToolAidItemType.Link:
						return new SiCHyperlinkTextBlockViewModel (this);
					case SiEToolAidItemType.WheelBox:
						// Kept in _comboBoxVM so the SelectedItem setter can ask it to send a
						// response when the selection changes.
						_comboBoxVM = new SiCComboBoxViewModel (this, this);
						return _comboBoxVM;
					case SiEToolAidItemType.WheelBoxWithHeader:
						_comboBoxVM = new SiCComboBoxViewModel (this, this) { ShowHeader = true };
						return _comboBoxVM;
					case SiEToolAidItemType.FilePicker:
						return new SiCFilePickerViewModel (this);
					case SiEToolAidItemType.PlainText:
						return new SiCTextEditViewModel (this);
					// An item whose type is None, or is any type without a case here, cannot be
					// shown and throws instead of returning null.
					case SiEToolAidItemType.None:
						throw new InvalidOperationException (string.Format ("No valid ToolAidItemType has been specified for the item with ToolAidFunction {0}!",
							ItemInfo.m_eToolAidFunction));
					default:
						throw new InvalidOperationException (string.Format ("No case is defined for ToolAidItemType {0}!", ItemInfo.m_eToolAidItemType));
				}
			}
		}

		public override void Update (TToolAidItemInfo updateInfo)
		{
			// While this flag is set, the SelectedItem setter returns early. Rebinding caused by
			// the notifications below therefore does not send a response back.
			_isUpdateRunning = true;

			base.Update (updateInfo);
			// Update fields act as "leave unchanged" markers when None, null or the ignore
			// template. If both tooltips are set, only the disabled tooltip is copied in this
			// call.
			if (updateInfo.m_eDisabledToolTip != SiEDisabledToolTip.None)
			{
				ItemInfo.m_eDisabledToolTip = updateInfo.m_eDisabledToolTip;
				OnPropertyChanged ("ToolTip");
				OnPropertyChanged ("IsToolTipAvailable");
			}
			else if (updateInfo.m_eToolTip != SiEToolTip.None)
			{
				ItemInfo.m_eToolTip = updateInfo.m_eToolTip;
				OnPropertyChanged ("ToolTip");
				OnPropertyChanged ("IsToolTipAvailable");
			}
			// Range info is taken only when it carries a message action other than None. SetField
			// raises the RangeInfo notification.
			if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.None)
			{
				this.SetField (ref ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, "RangeInfo");
			}
			if (updateInfo.m_tsIsThreeState.HasValue)
			{
				ItemInfo.m_tsIsThreeState = updateInfo.m_tsIsThreeState;
				OnPropertyChanged ("IsChecked");
			}
			if (updateInfo.m_eCheckState != SiEThreeStateCheckState.None)
			{
				ItemInfo.m_eCheckState = updateInfo.m_eCheckState;
				OnPropertyChanged ("IsChecked");
			}
			// A new option list rebuilds the view; that call also raises ItemsView and
			// SelectedItem.
			if (updateInfo.m_aOptionTextList != null)
			{
				ItemInfo.m_aOptionTextList = updateInfo.m_aOptionTextList;
				UpdateComboBoxItemsView ();
			}
			if (updateInfo.m_sText != null && !SiSStringTemplates.IsIgnore (updateInfo.m_sText))
			{
				ItemInfo.m_sText = updateInfo.m_sText;
				OnPropertyChanged ("SelectedItem");
			}

			// The setter raises IsVisibleInCompactView through SetField.
			if (updateInfo.m_isCompactViewItem != null)
			{
				IsVisibleInCompactView = updateInfo.m_isCompactViewItem.Value;
			}

			if (updateInfo.m_tsIsIndented.HasValue)
			{
				ItemInfo.m_tsIsIndented = updateInfo.m_tsIsIndented;
				OnPropertyChanged ("IsIndented");
			}

			if (updateInfo.m_eAddonIcon != SiEAddonIconType.None)
			{
				ItemInfo.m_eAddonIcon = updateInfo.m_eAddonIcon;
				OnPropertyChanged ("IconOverlay");
			}

			_isUpdateRunning = false;
		}

		public override void FillResponseData (SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
		{
			// The response gets a deep copy, so changes to the response below leave ItemInfo
			// untouched.
			responseData.m_ToolAidItemInfo  = (SiSToolAidItemInfo) SiCDeepCopyHelper.DeepCopy<TToolAidItemInfo> (ItemInfo);
			if (newSelectionStatus != null)
			{
				// Three-state items report their next check state with a null selection. For
				// example, Undefined is reported as Off. Two-state items pass the new selection
				// through and report check state None.
				if (ItemInfo.m_tsIsThreeState == true)
				{
					responseData.m_ToolAidItemInfo.m_eCheckState = GetNextThreeStateCheckState ();
					responseData.isSelected = null;
					responseData.m_ToolAidItemInfo.isSelected = null;
				}
				else
				{
					responseData.isSelected = newSelectionStatus;
					responseData.m_ToolAidItemInfo.isSelected = newSelectionStatus;
					responseData.m_ToolAidItemInfo.m_eCheckState = SiEThreeStateCheckState.None;
				}

			}
			if (newRangeInfo != null)
			{
				responseData.m_ToolAidItemInfo.m_rangeInfo = SiCDeepCopyHelper.DeepCopy<SiSRangeInfo> (newRangeInfo);
			}
			if (ItemInfo != null)
			{
				// Wheel boxes report the last string written through SelectedItem, not m_sText. It
				// stays null until the user has picked something.
				if (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.WheelBox || ItemInfo.m_eToolAidItemType == SiEToolAidItemType.WheelBoxWithHeader)
				{
					responseData.m_ToolAidItemInfo.m_sText = _selectedComboBoxItem;
				}
			}
		}

		#endregion

		private SiCComboBoxViewModel _comboBoxVM;
		private ListCollectionView _comboBoxItemsView;
		/// <summary>
		/// Written only by the SelectedItem setter and read only by FillResponseData.
		/// </summary>
		private string _selectedComboBoxItem;
		private bool _isUpdateRunning;
		/// <summary>
		/// Items are shown in compact view unless an update sets m_isCompactViewItem.
		/// </summary>
		private bool _isVisibleInCompactView = true;

		public override SiESelectionTargetKind SelectionTargetKind { get { return SiESelectionTargetKind.toolAid; } }
		public override SiSRangeInfo RangeInfo { get { return ItemInfo.m_rangeInfo; } }
		/// <summary>
		/// For three-state items, On, Off and Undefined map to true, false and null, and any other
		/// state maps to false. Two-state items defer to the base.
		/// </summary>
		public override bool? IsChecked
		{
			get
			{
				if (ItemInfo.m_tsIsThreeState == true)
				{
					switch (ItemInfo.m_eCheckState)
					{
						case SiEThreeStateCheckState.On:
							return true;
						case SiEThreeStateCheckState.Off:
							return false;
						case SiEThreeStateCheckState.Undefined:
							return null;
						default:
							return false;
					}
				}

				return base.IsChecked;
			}
		}

		/// <summary>
		/// Any alignment other than Horizontal, including unset values, gives Vertical.
		/// </summary>
		public override Orientation GroupOrientation
		{
			get
			{
				switch (ItemInfo.m_eToolAidAlignment)
				{
					case SiEToolAidAlignment.Horizontal:
						return Orientation.Horizontal;
					case SiEToolAidAlignment.Vertical:
						return Orientation.Vertical;
					default:
						return Orientation.Vertical;
				}
			}
		}

		/// <summary>
		/// Unrecognised alignments fall back to left alignment.
		/// </summary>
		public override TextAlignment TextOrientation
		{
			get
			{
				switch (ItemInfo.m_eTextAlignment)
				{
					case SiEToolAidTextAlignment.LeftAligned:
						return TextAlignment.Left;
					case SiEToolAidTextAlignment.RightAligned:
						return TextAlignment.Right;
					case SiEToolAidTextAlignment.Centered:
						return TextAlignment.Center;
					default:
						return TextAlignment.Left;
				}
			}
		}
		/// <summary>
		/// The disabled tooltip wins only while the item is disabled. DontCare is treated like
		/// None, and the key is "IDS_" followed by the enum value's name.
		/// </summary>
		public override string ToolTip
		{
			get
			{
				if (ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.None && ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.DontCare && !IsEnabled)
					return SiCSidePanelHelper.GetApplicationStringResource ("IDS_{0}", ItemInfo.m_eDisabledToolTip);
				if (ItemInfo.m_eToolTip != SiEToolTip.None && ItemInfo.m_eToolTip != SiEToolTip.DontCare)
					return SiCSidePanelHelper.GetApplicationStringResource ("IDS_{0}", ItemInfo.m_eToolTip);
				return base.ToolTip;
			}
		}
		/// <summary>
		/// This property differs from ToolTip: the normal tooltip counts as available here only
		/// while the item is enabled.
		/// </summary>
		public override bool IsToolTipAvailable
		{
			get
			{
				if ((ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.None && ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.DontCare && !IsEnabled) ||
					(ItemInfo.m_eToolTip != SiEToolTip.None && ItemInfo.m_eToolTip != SiEToolTip.DontCare && IsEnabled))
					return true;
				return base.IsToolTipAvailable;
			}
		}

		public override bool IsVisibleInCompactView
		{
			get
			{
				return _isVisibleInCompactView;
			}
			set
			{
				this.SetField (ref _isVisibleInCompactView, value, "IsVisibleInCompactView");
			}
		}

		public override Geometry IconGeometry
		{
			get
			{
				// The key is "FLAT_SidePanel_" plus the function name, e.g.
				// "FLAT_SidePanel_Magnifier".
				return SiCSidePanelHelper.GetApplicationGeometryResource (string.Format ("FLAT_SidePanel_{0}", ItemInfo.m_eToolAidFunction));
			}
		}

		/// <summary>
		/// Shortcuts are keyed on the tool-aid function itself, not on the group-qualified
		/// identifier from GetIdentifier.
		/// </summary>
		public override object ShortcutIdentifier
		{
			get
			{
				return ItemInfo.m_eToolAidFunction;
			}
		}

		/// <summary>
		/// True only under the FLAT or FLATOnDark styles and only for the five listed functions;
		/// every other style gives false.
		/// </summary>
		public override bool IsIconGeometry
		{
			get
			{
				bool isIconGeometry = false;

				if (SiCThemeSettings.CurrentControlStyle == EControlStyle.FLAT || SiCThemeSettings.CurrentControlStyle == EControlStyle.FLATOnDark)
					isIconGeometry =
						ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_MPRPTP_Arch ||
						ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_MPRPTP_Position ||
						ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_Scan_Position ||
						ItemInfo.m_eToolAidFunction == SiEToolAidFunction.IconScan ||
						ItemInfo.m_eToolAidFunction == SiEToolAidFunction.IconMPRP;

				return isIconGeometry;
			}
		}

		public ICollectionView ItemsView
		{
			get { return _comboBoxItemsView; }
		}

		/// <summary>
		/// Combo-box binding target. The getter shows m_sText, and the setter records the user's
		/// pick without writing it to ItemInfo.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				if (ItemInfo != null)
					return ItemInfo.m_sText;

				return null; // can happen with ToolAidItemType.WheelBox and DISPOSED message
			}
			set
			{
				// Writes that arrive during Update come from rebinding, not from the user, so they
				// are dropped.
				if (_isUpdateRunning)
					return;

				var stringValue = value as string;
				if (stringValue != null)
				{
					_selectedComboBoxItem = stringValue;
					if (_comboBoxVM != null)
					{
						_comboBoxVM.SendResponse (false, null);
					}
				}
			}
		}

		/// <summary>
		/// The field is nullable; null counts as not indented.
		/// </summary>
		public override bool IsIndented
		{
			get { return ItemInfo.m_tsIsIndented == true; }
		}

		/// <summary>
		/// Link items show their own text when it is set and not the ignore template. All other
		/// items use the resource "IDS_SidePanel_" plus the function name.
		/// </summary>
		public override string Description
		{
			get
			{
				if (!String.IsNullOrEmpty (ItemInfo.m_sText) && !SiSStringTemplates.IsIgnore (ItemInfo.m_sText) && ItemInfo.m_eToolAidItemType == SiEToolAidItemType.Link)
				{
					return ItemInfo.m_sText;
				}
	
				return SiCSidePanelHelper.GetApplicationStringResource ("IDS_SidePanel_{0}", ItemInfo.m_eToolAidFunction);
			}
		}

		public override object IconOverlay
		{
			get
			{
				// Maps the add-on icon type to an overlay through the converter extension; Update
				// raises IconOverlay when that type changes.
				var overlayImage = SiCAddonIconTypeToAddOnConverterExtension.Convert (ItemInfo.m_eAddonIcon);
				return overlayImage;
			}
		}

		public override string Header
		{
			get
			{
				// The key is "IDS_SidePanel_" plus the function name plus "_Header".
				return SiCSidePanelHelper.GetApplicationStringResource ("IDS_SidePanel_{0}_Header", ItemInfo.m_eToolAidFunction);
			}
		}

		public override ImageSource Icon
		{
			get
			{
				// Icons use the "IDI_" prefix rather than the "IDS_" prefix used for strings.
				return SiCSidePanelHelper.GetApplicationImageResource ("IDI_SidePanel_{0}", ItemInfo.m_eToolAidFunction);
			}
		}
	}

	#endregion
}
