/*
 * Wraps a tool-aid item record so the side panel can show it and report user input back. Display
 * properties are computed from the record's fields on each read. GetSidePanelItemVM picks the
 * concrete control view model from the item's function and type. Update merges a partial record
 * into the stored one and raises change notifications. FillResponseData builds the outgoing
 * message from the user's selection. Choices come from either a plain string list or a collection
 * of option view models, and ItemsView, SelectedItem and ToolTip switch between the two. A
 * selection only sends a response after GetSidePanelItemVM has created a combo box view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Converters;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using FenraNo;
using FenraNo.Manager;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
    /// <summary>
    /// Generic over the record type, so derived record types keep their static type in ItemInfo and
    /// in Update. It also serves as the items provider for the combo box view models it creates.
    /// </summary>
    public class SiCToolAidItemInfoAdapterViewModel<TToolAidItemInfo> : SiCListItemInfoAdapterViewModel<TToolAidItemInfo>, SiIItemsProvider where TToolAidItemInfo : SiSToolAidItemInfo
    {
        /// <summary>
        /// Set only when GetSidePanelItemVM builds one of the three combo box kinds. It is cleared
        /// at the start of every GetSidePanelItemVM call and in Cleanup, and while it is null,
        /// selections send no response.
        /// </summary>
        private SiCComboBoxViewModel _comboBoxVM;
        /// <summary>
        /// View over m_aOptionTextList. It is never null after construction, because an empty list
        /// view stands in when there are no texts. It is replaced, not refreshed, whenever the
        /// texts change.
        /// </summary>
        private ListCollectionView _comboBoxItemsView;
        /// <summary>
        /// Option view models merged by UpdateToolAidOptions. When this collection is non-empty, it
        /// takes the place of the string list in ItemsView, SelectedItem and ToolTip.
        /// </summary>
        private readonly ObservableCollection<SiCSidePanelItemViewModel> _toolAidOptionsList;
        /// <summary>
        /// Compared with each option's m_iOptionID, not with a position in the list. It starts at
        /// 0, and Update only ever sets it to a non-negative value.
        /// </summary>
        private int _selectedToolAidOptionIndex;
        /// <summary>
        /// The current combo text, which FillResponseData sends as m_sText. The field after it
        /// keeps the previous value so editable combos can detect a real change.
        /// </summary>
        private string _selectedComboBoxItem;
        private string _lastSelectedComboBoxItem;
        /// <summary>
        /// True during construction and Update. While true, the SelectedItem setter ignores writes,
        /// so binding refreshes caused by those notifications are not sent back as user responses.
        /// </summary>
        private bool _isUpdateRunning;

        #region Properties

        public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.eSTK_ToolAidItem;
        public override SiSRangeInfo RangeInfo => ItemInfo.m_rangeInfo;

        /// <summary>
        /// In three-state mode the check state maps to true, false or null (indeterminate).
        /// Otherwise the base class decides.
        /// </summary>
        public override bool? IsChecked
        {
            get
            {
                if (ItemInfo.m_tsIsThreeState == true)
                    switch (ItemInfo.m_eCheckState)
                    {
                        case SiEThreeStateCheckState.eTSCS_Checked: return true;
                        case SiEThreeStateCheckState.eTSCS_Unchecked: return false;
                        case SiEThreeStateCheckState.eTSCS_Undefined: return null;

                        // Covers any other value, such as eTSCS_Invalid, which is shown as
                        // unchecked.
                        default:
                            return false;
                    }

                return base.IsChecked;
            }
        }
        public override Orientation GroupOrientation
        {
            get
            {
                // Any alignment other than horizontal, including unset values, lays the group out
                // vertically.
                switch (ItemInfo.m_eToolAidAlignment)
                {
                    case SiEToolAidAlignment.eToolAidAlignment_Horizontal: return Orientation.Horizontal;
                    case SiEToolAidAlignment.eToolAidAlignment_Vertical: return Orientation.Vertical;
                    default: return Orientation.Vertical;
                }
            }
        }
        public override bool IsSeparatorHidden => ItemInfo.m_tsIsSeparatorHidden == true;
        /// <summary>
        /// An unset (null) flag counts as separated, so only an explicit false removes the
        /// separator. The bottom flag below works the same way.
        /// </summary>
        public override bool IsSeparatedFromTopGroup => ItemInfo.m_tsIsSeparatedFromTopGroup == null || ItemInfo.m_tsIsSeparatedFromTopGroup == true;
        public override bool IsSeparatedFromBottomGroup => ItemInfo.m_tsIsSeparatedFromBottomGroup == null || ItemInfo.m_tsIsSeparatedFromBottomGroup == true;
        /// <summary>
        /// Only the SelectScanControl function is separated on the right, whatever other flags are
        /// set.
        /// </summary>
        public override bool IsSeparatedFromRightGroup => ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SelectScanControl;
        public override TextAlignment TextOrientation
        {
            get
            {
                switch (ItemInfo.m_eTextAlignment)
                {
                    case SiEToolAidTextAlignment.eToolAidTextAlignment_Left: return TextAlignment.Left;
                    case SiEToolAidTextAlignment.eToolAidTextAlignment_Right: return TextAlignment.Right;
                    case SiEToolAidTextAlignment.eToolAidTextAlignment_Center: return TextAlignment.Center;
                    default: return TextAlignment.Left;
                }
            }
        }
        /// <summary>
        /// Resolution order: the disabled-state tooltip while the item is disabled, then the
        /// regular tooltip, then, in option mode, the selected option's tooltip, and otherwise the
        /// base tooltip. The regular tooltip is returned even while the item is disabled.
        /// </summary>
        public override object ToolTip
        {
            get
            {
                // The verbatim interpolated string with doubled braces yields the literal format
                // "IDS_{0}". The helper fills that format with the enum name to form the resource
                // key.
                if (ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eDTT_None && ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eDTT_Invalid && IsEnabled == false)
                    return SiCSidePanelHelper.GetApplicationStringResource($@"IDS_{{0}}", ItemInfo.m_eDisabledToolTip);
                if (ItemInfo.m_eToolTip != SiEToolTip.eTT_None && ItemInfo.m_eToolTip != SiEToolTip.eTT_Invalid)
                    return SiCSidePanelHelper.GetApplicationStringResource($@"IDS_{{0}}", ItemInfo.m_eToolTip);

                if (IsToolTipEnabled)
                {
                    // Finds the option whose m_iOptionID equals the selected index. A missing
                    // match, or a match that is not a radio button view model, falls through to
                    // null.
                    if (_toolAidOptionsList?.Count > 0 && _selectedToolAidOptionIndex != -1)
                    {
                        if (_toolAidOptionsList.FirstOrDefault(item => (item.Adapter as SiCToolAidOptionItemInfoAdapterViewModel)?.ItemInfo.m_iOptionID == _selectedToolAidOptionIndex) is SiCRadioButtonViewModel selectedOption)
                            return (selectedOption.Adapter as SiCToolAidOptionItemInfoAdapterViewModel)?.ToolTip;
                    }

                    // In option mode, the base tooltip is never used, so no selection means no
                    // tooltip.
                    return null;
                }
                return base.ToolTip;
            }
        }
        public override bool IsToolTipAvailable
        {
            get
            {
                // Unlike the ToolTip getter, the regular tooltip only counts while the item is
                // enabled.
                if (((ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eDTT_None && ItemInfo.m_eDisabledToolTip != SiEDisabledToolTip.eDTT_Invalid) && IsEnabled == false) ||
                    ((ItemInfo.m_eToolTip != SiEToolTip.eTT_None && ItemInfo.m_eToolTip != SiEToolTip.eTT_Invalid) && IsEnabled))
                    return true;
                return base.IsToolTipAvailable;
            }
        }
        /// <summary>
        /// Option mode means there are option view models and the string list view is empty. With
        /// the string list populated, option tooltips are not used.
        /// </summary>
        public override bool IsToolTipEnabled => _toolAidOptionsList?.Count > 0 && _comboBoxItemsView.IsEmpty;
        /// <summary>
        /// Visible in compact view by default. Update changes it only when the record carries an
        /// explicit flag.
        /// </summary>
        private bool _isVisibleInCompactView = true;
        public override bool IsVisibleInCompactView
        {
            get { return _isVisibleInCompactView; }
            set { SetField(ref _isVisibleInCompactView, value); }
        }
        /// <summary>
        /// Looks up "FLAT_SidePanel_" plus the function name, with null as the fallback when the
        /// resource is missing.
        /// </summary>
        public override Geometry IconGeometry => SiCSidePanelHelper.GetApplicationGeometryResource(string.Format("FLAT_SidePanel_{0}", ItemInfo.m_eToolAidFunction), null);
        public override object ShortcutIdentifier => ItemInfo.m_eToolAidFunction;

        public override bool IsIconGeometry
        {
            get
            {
                var isIconGeometry = false;
                // Only the two flat control styles use geometry icons, and then only for the five
                // functions listed. Every other case returns false.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.eControlStyle_Flat | SiCThemeSettings.CurrentControlStyle == EControlStyle.eControlStyle_FlatOriginalColors)
                    isIconGeometry = ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_CreateGeometry |
                                     ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_CreateGeometryFocus | 
                                     ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_GeometryEditor | 
                                     ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_InsertFile | 
                                     ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_CopyMode;

                return isIconGeometry;
            }
        }

        /// <summary>
        /// With no option view models, the shared string view is returned. Otherwise a fresh
        /// ListCollectionView over the options is built on every read, so its current position is
        /// not kept between reads.
        /// </summary>
        public ICollectionView ItemsView => _toolAidOptionsList?.Count == 0 ? _comboBoxItemsView : new ListCollectionView(_toolAidOptionsList);

        public object SelectedItem
        {
            get
            {
                // Priority: the selected option view model, then, for editable combos, the typed
                // or chosen text or the record text unless it is the ignore marker, and for every
                // other type the record text as stored.
                if (_toolAidOptionsList?.Count > 0 && _selectedToolAidOptionIndex != -1)
                    return _toolAidOptionsList.FirstOrDefault(item => (item.Adapter as SiCToolAidOptionItemInfoAdapterViewModel)?.ItemInfo.m_iOptionID == _selectedToolAidOptionIndex) as SiCRadioButtonViewModel;

                if (ItemInfo != null && ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_EditComboBox)
                {
                    if (_selectedComboBoxItem != null)
                        return _selectedComboBoxItem;
                    if (ItemInfo != null && SiSStringTemplates.IsIgnore(ItemInfo.m_sText) == false)
                        return ItemInfo.m_sText;
                    return null;
                }

                if (ItemInfo != null) return ItemInfo.m_sText;
                return null;
            }
            set
            {
                // Writes caused by notifications raised in the constructor or Update are dropped
                // here, so they are neither recorded nor answered.
                if (_isUpdateRunning) return;

                if (value is string response)
                {
                    SetSelectedComboBoxItem(response);
                    // Non-editable combos respond on every string selection. Editable combos
                    // respond only when the text differs from the previous one. For example,
                    // setting "A" when the previous value was "A" records it but sends nothing.
                    if ((_comboBoxVM != null) && ((ItemInfo.m_eToolAidItemType != SiEToolAidItemType.eTAIT_EditComboBox) || (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_EditComboBox && _selectedComboBoxItem != _lastSelectedComboBoxItem)))
                        _comboBoxVM.SendResponse(false, null);
                }
                else if (value is SiCRadioButtonViewModel)
                {
                    if ((value as SiCRadioButtonViewModel).Adapter is SiCToolAidOptionItemInfoAdapterViewModel)
                    {
                        var optionIntoVM = (value as SiCRadioButtonViewModel).Adapter as SiCToolAidOptionItemInfoAdapterViewModel;
                        // The option's Description becomes the combo text, so FillResponseData
                        // sends it as m_sText.
                        SetSelectedComboBoxItem(optionIntoVM?.Description);
                        _comboBoxVM?.SendResponse(false, null);
                    }
                }
                else
                {
                    // This branch handles values that are neither a string nor a radio button view
                    // model, so value as string is null. For editable combos this clears the text,
                    // and no response is sent.
                    if (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_EditComboBox)
                        SetSelectedComboBoxItem(value as string);
                }
            }
        }

        /// <summary>
        /// The key is "IDS_" plus the watermark. The watermark itself is the fallback text, or an
        /// empty string when it is null or the ignore marker.
        /// </summary>
        public string Hint => SiCLanguageManager.TranslateString("IDS_" + ItemInfo.m_sWaterMark, SiSStringTemplates.IsIgnore(ItemInfo.m_sWaterMark) == false ? ItemInfo.m_sWaterMark ?? string.Empty : string.Empty);

        public override bool IsIndented { get { return ItemInfo.m_tsIsIndented == true; } } // To indent set value true

        public override string Description
        {
            get
            {
                // Record text wins unless it is empty or the ignore marker. Otherwise the
                // description comes from a resource named after the function.
                if (!string.IsNullOrEmpty(ItemInfo.m_sText) && !SiSStringTemplates.IsIgnore(ItemInfo.m_sText))
                    return ItemInfo.m_sText;
                return SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}", ItemInfo.m_eToolAidFunction);
            }
        }

        public override object IconOverlay
        {
            get
            {
                // The add-on icon enum is converted to an overlay object on each read, and Update
                // raises IconOverlay when the enum changes.
                var addon = SiCAddonIconTypeToAddOnConverterExtension.Convert(ItemInfo.m_eAddonIcon);
                return addon;
            }
        }
        public override string Header => SiCSidePanelHelper.GetApplicationStringResource("IDS_SidePanel_{0}_Header", ItemInfo.m_eToolAidFunction);
        public override ImageSource Icon => SiCSidePanelHelper.GetApplicationImageResource("IDI_SidePanel_{0}", ItemInfo.m_eToolAidFunction);
        /// <summary>
        /// Only an explicit true marks the item mandatory. Null and false do not.
        /// </summary>
        public override bool IsMandatory => ItemInfo.m_tsIsMandatory != null && (bool)ItemInfo.m_tsIsMandatory;

        #endregion

        public SiCToolAidItemInfoAdapterViewModel(TToolAidItemInfo itemInfo) : base(itemInfo)
        {
            // Raised first because both helpers below raise change notifications that could
            // otherwise reach the SelectedItem setter.
            _isUpdateRunning = true;
            // Starts from an empty view so IsToolTipEnabled and ItemsView never meet a null view,
            // even when there are no option texts.
            _comboBoxItemsView = new ListCollectionView(Enumerable.Empty<string>().ToList());
            if (itemInfo.m_aOptionTextList?.Count > 0)
            {
                UpdateComboBoxItemsView();
            }

            _toolAidOptionsList = new ObservableCollection<SiCSidePanelItemViewModel>();
            if (itemInfo.m_aToolAidOptionItemsList?.Count > 0)
            {
                UpdateToolAidOptions(itemInfo.m_aToolAidOptionItemsList);
            }

            _isUpdateRunning = false;
        }

        #region Helper Methods

        /// <summary>
        /// Computes the state to request when a three-state item is toggled: checked goes to
        /// unchecked, unchecked goes to checked, undefined goes to unchecked, and anything else
        /// goes to checked. Only FillResponseData uses it, and the local state stays unchanged
        /// until an Update arrives.
        /// </summary>
        private SiEThreeStateCheckState GetNextThreeStateCheckState()
        {
            switch (ItemInfo.m_eCheckState)
            {
                case SiEThreeStateCheckState.eTSCS_Checked: return SiEThreeStateCheckState.eTSCS_Unchecked;
                case SiEThreeStateCheckState.eTSCS_Unchecked: return SiEThreeStateCheckState.eTSCS_Checked;
                case SiEThreeStateCheckState.eTSCS_Undefined: return SiEThreeStateCheckState.eTSCS_Unchecked;

                default:
                    return SiEThreeStateCheckState.eTSCS_Checked;
            }
        }
        private void UpdateComboBoxItemsView()
        {
            if (ItemInfo.m_aOptionTextList != null)
            {
                // The new view wraps the record's list itself instead of a copy of it.
                _comboBoxItemsView = new ListCollectionView(ItemInfo.m_aOptionTextList);
                // Editable combos start with no current item, so nothing in the list appears
                // preselected over the typed text.
                if (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_EditComboBox)
                    _comboBoxItemsView.MoveCurrentTo(-1);
            }
            else
            {
                _comboBoxItemsView = new ListCollectionView(Enumerable.Empty<string>().ToList());
            }

            // The view object has been replaced, so bindings must re-read both the items and the
            // selection.
            OnPropertyChanged(nameof(ItemsView));
            OnPropertyChanged(nameof(SelectedItem));
        }
        /// <summary>
        /// Merges option records into the option view models according to each record's message
        /// action. Records are matched to existing view models with DoesInfoMatch. Add ignores
        /// records that are already present, Update creates the view model if it is missing and
        /// then applies the record, Remove deletes a match if there is one, and any other action is
        /// skipped.
        /// </summary>
        private void UpdateToolAidOptions(List<SiSToolAidOptionItemInfo> optionsList)
        {
            // An empty list returns before the tooltip refresh below.
            if (optionsList?.Count == 0)
                return;

            foreach (var optionInfo in optionsList)
            {
                var optionVM = _toolAidOptionsList?.FirstOrDefault(itemVM => itemVM.Adapter.DoesInfoMatch(optionInfo));

                switch (optionInfo.eMsgAction)
                {
                    case SiEMessageAction.eMsgAction_Add:
                        if (optionVM == null)
                        {
                            // New option view models are built through the shared adapter factory,
                            // so each option gets the adapter type registered for its record type.
                            var adapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(optionInfo);
                            var newOptionVM = adapter.GetSidePanelItemVM();
                            _toolAidOptionsList?.Add(newOptionVM);
                        }

                        break;
                    case SiEMessageAction.eMsgAction_Update:
                        if (optionVM == null)
                        {
                            var adapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(optionInfo);
                            var newOptionVM = adapter.GetSidePanelItemVM();
                            _toolAidOptionsList?.Add(newOptionVM);
                            optionVM = newOptionVM;
                        }

                        optionVM?.Update(optionInfo);
                        break;
                    case SiEMessageAction.eMsgAction_Remove:
                        if (optionVM != null)
                            _toolAidOptionsList?.Remove(optionVM);
                        break;
                }
            }

            // The combo box view model's ToolTip is assigned rather than bound, so it is pushed
            // again after the options change.
            if (_comboBoxVM != null)
                _comboBoxVM.ToolTip = ToolTip;
            OnPropertyChanged(nameof(IsToolTipEnabled));
            OnPropertyChanged(nameof(ToolTip));
        }
        /// <summary>
        /// Shifts the current text into the previous slot before storing the new one. The
        /// SelectedItem setter compares the two to decide whether an editable combo responds.
        /// </summary>
        private void SetSelectedComboBoxItem(string value)
        {
            _lastSelectedComboBoxItem = _selectedComboBoxItem;
            _selectedComboBoxItem = value;
        }

        /// <summary>
        /// Dropping the combo reference after base cleanup stops any later selection from sending a
        /// response.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            _comboBoxVM = null;
        }

        /// <summary>
        /// Builds a string key as optional group ID, then the function name, then optional entry
        /// ID. For example, group "G1", function eTAF_CopyMode and entry "E2" give
        /// "G1_eTAF_CopyMode_E2", while with neither ID the key is just "eTAF_CopyMode". Null and
        /// ignore-marker IDs are left out.
        /// </summary>
        protected override object GetIdentifier(TToolAidItemInfo info)
        {
            var identifier = string.Empty;

            if (info.m_sGroupID != null && SiSStringTemplates.IsIgnore(info.m_sGroupID) == false)
                identifier = info.m_sGroupID + "_";

            identifier += info.m_eToolAidFunction.ToString();

            if (info.m_sEntryID != null && SiSStringTemplates.IsIgnore(info.m_sEntryID) == false)
                identifier = identifier + "_" + info.m_sEntryID;

            return identifier;
        }

        #endregion

        #region SidePanel Methods

        public override SiCSidePanelItemViewModel GetSidePanelItemVM()
        {
            // Reset first so that a previous combo view model does not stay linked when this call
            // returns a different control.
            _comboBoxVM = null;

            // Special controls are chosen by function before the item type is considered. The
            // insertion-axis view only applies while the item is visible, and otherwise the type
            // switch decides.
            if ((ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_StaticInsertionAxisPosition || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_Mag2) && ItemInfo.isVisible == true)
                return new SiCInsertionAxisViewModel(this);
            if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_Inspection_Magnifier)
                return new SiCMagnifierViewModel(this);

            // Only the seven SD headers become info headers. Other header items reach the plain
            // header case in the switch below.
            if (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_Header)
                if (ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD1_Header || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD2_Header || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD3_Header || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD4_Header || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD5_Header || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD6_Header || ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_SD7_Header)
                {
                    var headerVM = new SiCInfoHeaderViewModel(this) { IsYellowHeader = ItemInfo.m_bHighlight };
                    return headerVM;
                }

            Geometry iconGeometry = null;
            var isIconGeometry = ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_CreateGeometry |
                                 ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_CreateGeometryFocus | 
                                 ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_GeometryEditor | 
                                 ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_InspectionMode | 
                                 ItemInfo.m_eToolAidFunction == SiEToolAidFunction.eTAF_ToolsMode;
            // Only the plain Flat style, not FlatOriginalColors, loads these geometries. The key
            // replaces "eTAF" with "FLAT", so eTAF_CreateGeometry looks up "FLAT_CreateGeometry",
            // and the result is null when the resource is missing.
            if (isIconGeometry && SiCThemeSettings.CurrentControlStyle == EControlStyle.eControlStyle_Flat)
                iconGeometry = Application.Current.TryFindResource(ItemInfo.m_eToolAidFunction.ToString()?.Replace(@"eTAF", @"FLAT")) as Geometry;

            switch (ItemInfo.m_eToolAidItemType)
            {
                case SiEToolAidItemType.eTAIT_Button:
                    return new SiCButtonViewModel(this) { IconGeometry = iconGeometry };
                case SiEToolAidItemType.eTAIT_HoldButton:
                    return new SiCButtonViewModel(this, true) {IconGeometry = iconGeometry};
                case SiEToolAidItemType.eTAIT_DoubleClickButton:
                    return new SiCButtonViewModel(this, doubleButton: true) { IconGeometry = iconGeometry };
                case SiEToolAidItemType.eTAIT_CheckBox:
                    return new SiCCheckBoxViewModel(this);
                case SiEToolAidItemType.eTAIT_Header:
                    var header = new SiCHeaderViewModel(this) {IsYellowHeader = ItemInfo.m_bHighlight};
                    return header;
                case SiEToolAidItemType.eTAIT_EditableHeader:
                    var editableHeaderVM = new SiCEditableHeaderViewModel(this) { IsYellowHeader = ItemInfo.m_bHighlight };
                    return editableHeaderVM;
                case SiEToolAidItemType.eTAIT_SidePanelGroupHeader:
                    var sidePanelHeaderVM = new SiCHeaderViewModel(this) {IsAlignedToSidePanelColumn = true, IsYellowHeader = ItemInfo.m_bHighlight};
                    return sidePanelHeaderVM;
                case SiEToolAidItemType.eTAIT_RadioButton:
                    return new SiCRadioButtonViewModel(this);
                case SiEToolAidItemType.eTAIT_ToggleButtonWithSlider:
                    return new SiCToggleButtonWithSliderViewModel(this);
                case SiEToolAidItemType.eTAIT_RadioButtonTextOnly:
                    return new SiCRadioButtonTextOnlyViewModel(this);
                case SiEToolAidItemType.eTAIT_TextOnlySlider:
                    return new SiCSidePanelItemSliderViewModel(this){IsTextOnlySlider = true};
                case SiEToolAidItemType.eTAIT_Slider:
                    return new SiCSidePanelItemSliderViewModel(this);
                case SiEToolAidItemType.eTAIT_HyperlinkTextBlock:
                    return new SiCHyperlinkTextBlockViewModel(this);
                case SiEToolAidItemType.eTAIT_ComboBox:
                    // The adapter is passed twice, once as the item adapter and once as the items
                    // provider behind ItemsView and SelectedItem. The result is kept in
                    // _comboBoxVM for responses and tooltip pushes.
                    _comboBoxVM = new SiCComboBoxViewModel(this, this);
                    return _comboBoxVM;
                case SiEToolAidItemType.eTAIT_EditComboBox:
                    _comboBoxVM = new SiCComboBoxViewModel(this, this) {IsEditable = true};
                    return _comboBoxVM;
                case SiEToolAidItemType.eTAIT_ComboBoxWithHeader:
                    _comboBoxVM = new SiCComboBoxViewModel(this, this) {ShowHeader = true};
                    return _comboBoxVM;
                case SiEToolAidItemType.eTAIT_FilePicker:
                    return new SiCFilePickerViewModel(this);
                case SiEToolAidItemType.eTAIT_TextboxForBigText:
                    return new SiCTextEditViewModel(this);
                case SiEToolAidItemType.eTAIT_FilePickerWithHeader:
                    return new SiCFilePickerViewModel(this){ShowHeader = true};
                case SiEToolAidItemType.eTAIT_Spacer:
                    return new SiCSeparatorViewModel(this) { CurrentSeparatorType = SiCSeparatorViewModel.SeparatorType.Spacer };
                case SiEToolAidItemType.eTAIT_ToggleButton:
                    return new SiCToggleButtonViewModel(this);
                case SiEToolAidItemType.eTAIT_TTTreeListEntry:
                    return new SiCListEntryViewModel(this);
                case SiEToolAidItemType.eTAIT_undefined:
                    // An item type that was never set is rejected, and the message names the
                    // function so the item can be identified.
                    throw new InvalidOperationException($"No valid ToolAidItemType has been specified for the item with ToolAidFunction {ItemInfo.m_eToolAidFunction}!");
                default:
                    throw new InvalidOperationException($"No case is defined for ToolAidItemType {ItemInfo.m_eToolAidItemType}!");
            }
        }

        /// <summary>
        /// Applies a partial record. A field is taken only when it differs from its "not set"
        /// marker: null, an Invalid enum, the ignore marker, eAIT_Indeterminate, a negative index
        /// or an empty list. Each accepted field raises the notifications that depend on it. The
        /// SelectedItem setter is muted for the whole call.
        /// </summary>
        public override void Update(TToolAidItemInfo updateInfo)
        {
            _isUpdateRunning = true;
            base.Update(updateInfo);

            // The two tooltips are exclusive within one update. When the disabled tooltip is
            // present, a regular tooltip in the same record is not applied.
            if (updateInfo.m_eDisabledToolTip != SiEDisabledToolTip.eDTT_Invalid)
            {
                ItemInfo.m_eDisabledToolTip = updateInfo.m_eDisabledToolTip;
                OnPropertyChanged(nameof(ToolTip));
                OnPropertyChanged(nameof(IsToolTipAvailable));
            }
            else if (updateInfo.m_eToolTip != SiEToolTip.eTT_Invalid)
            {
                ItemInfo.m_eToolTip = updateInfo.m_eToolTip;
                OnPropertyChanged(nameof(ToolTip));
                OnPropertyChanged(nameof(IsToolTipAvailable));
            }

            // The range is replaced only when present with a valid action. SetField also raises
            // RangeInfo.
            if (updateInfo.m_rangeInfo != null && updateInfo.m_rangeInfo.eMsgAction != SiEMessageAction.eMsgAction_Invalid)
                SetField(ref ItemInfo.m_rangeInfo, updateInfo.m_rangeInfo, nameof(RangeInfo));
            if (updateInfo.m_tsIsThreeState != null)
            {
                ItemInfo.m_tsIsThreeState = updateInfo.m_tsIsThreeState;
                OnPropertyChanged(nameof(IsChecked));
            }
            if (updateInfo.m_eCheckState != SiEThreeStateCheckState.eTSCS_Invalid)
            {
                ItemInfo.m_eCheckState = updateInfo.m_eCheckState;
                OnPropertyChanged(nameof(IsChecked));
            }
            // An empty or missing text list leaves the current one in place, so the list cannot be
            // cleared through Update.
            if (updateInfo.m_aOptionTextList?.Count > 0)
            {
                ItemInfo.m_aOptionTextList = updateInfo.m_aOptionTextList;
                UpdateComboBoxItemsView();
            }

            // New text refreshes both the shown description and the selection, because
            // SelectedItem falls back to m_sText.
            if (updateInfo.m_sText != null && SiSStringTemplates.IsIgnore(updateInfo.m_sText) == false)
            {
                ItemInfo.m_sText = updateInfo.m_sText;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(Description));
            }

            if (updateInfo.m_isCompactViewItem != null)
                IsVisibleInCompactView = (bool)updateInfo.m_isCompactViewItem;

            if (updateInfo.m_tsIsIndented != null)
            {
                ItemInfo.m_tsIsIndented = updateInfo.m_tsIsIndented;
                OnPropertyChanged(nameof(IsIndented));
            }

            if (updateInfo.m_eAddonIcon != SiEAddonIconType.eAIT_Indeterminate)
            {
                ItemInfo.m_eAddonIcon = updateInfo.m_eAddonIcon;
                OnPropertyChanged(nameof(IconOverlay));
            }

            if (updateInfo.m_tsIsSeparatorHidden != null)
            {
                ItemInfo.m_tsIsSeparatorHidden = updateInfo.m_tsIsSeparatorHidden;
                OnPropertyChanged(nameof(IsSeparatorHidden));
            }

            if (updateInfo.m_tsIsSeparatedFromTopGroup != null)
            {
                ItemInfo.m_tsIsSeparatedFromTopGroup = updateInfo.m_tsIsSeparatedFromTopGroup;
                OnPropertyChanged(nameof(IsSeparatedFromTopGroup));
            }

            if (updateInfo.m_tsIsSeparatedFromBottomGroup != null)
            {
                ItemInfo.m_tsIsSeparatedFromBottomGroup = updateInfo.m_tsIsSeparatedFromBottomGroup;
                OnPropertyChanged(nameof(IsSeparatedFromBottomGroup));
            }

            if (updateInfo.m_tsIsMandatory != null)
            {
                ItemInfo.m_tsIsMandatory = updateInfo.m_tsIsMandatory;
                OnPropertyChanged(nameof(IsMandatory));
            }

            // Any watermark except null or the ignore marker, including an empty string, replaces
            // the current one.
            if (updateInfo.m_sWaterMark != null && updateInfo.m_sWaterMark.Equals(SiSStringTemplates.GetIgnore()) == false)
            {
                ItemInfo.m_sWaterMark = updateInfo.m_sWaterMark;
                OnPropertyChanged(nameof(Hint));
            }

            // Only a changed, non-negative index is taken, so -1 cannot clear the selection here.
            // The combo's tooltip is pushed before the notifications, because the selected option
            // decides the tooltip.
            if (_selectedToolAidOptionIndex != updateInfo.m_iSelectedToolAidOptionIndex && updateInfo.m_iSelectedToolAidOptionIndex > -1)
            {
                _selectedToolAidOptionIndex = updateInfo.m_iSelectedToolAidOptionIndex;
                if (_comboBoxVM != null)
                    _comboBoxVM.ToolTip = ToolTip;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(ToolTip));
            }
            if (updateInfo.m_aToolAidOptionItemsList?.Count > 0)
            {
                // Stored first, then merged into the existing option view models instead of
                // replacing them.
                ItemInfo.m_aToolAidOptionItemsList = updateInfo.m_aToolAidOptionItemsList;
                UpdateToolAidOptions(updateInfo.m_aToolAidOptionItemsList);
            }

            if (updateInfo.m_sEntryID != null && SiSStringTemplates.IsIgnore(updateInfo.m_sEntryID) == false)
                ItemInfo.m_sEntryID = updateInfo.m_sEntryID;

            // Released last, so every notification raised above was still covered by the guard.
            _isUpdateRunning = false;
        }

        public override void FillResponseData(SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, SiSRangeInfo newRangeInfo)
        {
            // The response works on the object returned by SiCDeepCopyHelper.DeepCopy, and every
            // later write goes to that object, not to ItemInfo.
            responseData.m_ToolAidItemInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
            if (newSelectionStatus != null)
            {
                // Three-state items send the next check state and leave both isSelected fields
                // null. For example, an undefined item requests eTSCS_Unchecked. Two-state items
                // send the new status and mark the check state invalid so it is not read.
                if (ItemInfo.m_tsIsThreeState == true)
                {
                    responseData.m_ToolAidItemInfo.m_eCheckState = GetNextThreeStateCheckState();
                    responseData.isSelected = null;
                    responseData.m_ToolAidItemInfo.isSelected = null;
                }
                else
                {
                    responseData.isSelected = newSelectionStatus;
                    responseData.m_ToolAidItemInfo.isSelected = newSelectionStatus;
                    responseData.m_ToolAidItemInfo.m_eCheckState = SiEThreeStateCheckState.eTSCS_Invalid;
                }
            }

            // A supplied range overrides the copied one. It is copied too, so the caller's range
            // object is not shared with the response.
            if (newRangeInfo != null)
                responseData.m_ToolAidItemInfo.m_rangeInfo = SiCDeepCopyHelper.DeepCopy(newRangeInfo);

            if (ItemInfo != null)
            {
                // All three combo kinds send the current combo text in place of the record text,
                // even when that text is null.
                if (ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_ComboBox
                    || ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_ComboBoxWithHeader
                    || ItemInfo.m_eToolAidItemType == SiEToolAidItemType.eTAIT_EditComboBox)
                {
                    responseData.m_ToolAidItemInfo.m_sText = _selectedComboBoxItem;
                }
            }

            // The four scan-control functions attach a scan object that targets scan control with
            // the matching capture mode. Any other function leaves m_ScanObjectInfo as the caller
            // passed it.
            switch (ItemInfo.m_eToolAidFunction)
            {
                case SiEToolAidFunction.eTAF_SelectScanControl:
                    // Mouse for ScanControl
                    var scanObjectInfoMouse = new SiSScanObjectInfo();
                    scanObjectInfoMouse.m_eObjectCaptureMode = SiECaptureMode.eOCM_OnlyForMouseLeftClick;
                    scanObjectInfoMouse.m_eControlTarget = SiEScanObjectControlTarget.eSOCT_ScanControl;
                    responseData.m_ScanObjectInfo = scanObjectInfoMouse;
                    break;
                case SiEToolAidFunction.eTAF_SelectScanControlSensitive:
                    // SensitiveMouse for ScanControl
                    var scanObjectInfoSensitiveMouse = new SiSScanObjectInfo();
                    scanObjectInfoSensitiveMouse.m_eObjectCaptureMode = SiECaptureMode.eOCM_OnlyForMouseSensitiveLeftClick;
                    scanObjectInfoSensitiveMouse.m_eControlTarget = SiEScanObjectControlTarget.eSOCT_ScanControl;
                    responseData.m_ScanObjectInfo = scanObjectInfoSensitiveMouse;
                    break;
                case SiEToolAidFunction.eTAF_SelectScanControlCatch:
                    // CatchScore for ScanControl
                    var scanObjectInfoCatchScore = new SiSScanObjectInfo();
                    scanObjectInfoCatchScore.m_eObjectCaptureMode = SiECaptureMode.eOCM_OnlyForCatchScores;
                    scanObjectInfoCatchScore.m_eControlTarget = SiEScanObjectControlTarget.eSOCT_ScanControl;
                    responseData.m_ScanObjectInfo = scanObjectInfoCatchScore;
                    break;
                case SiEToolAidFunction.eTAF_SelectScanControlRightClick:
                    // RightClick for ScanControl
                    var scanObjectInfoRightClick = new SiSScanObjectInfo();
                    scanObjectInfoRightClick.m_eObjectCaptureMode = SiECaptureMode.eOCM_OnlyForMouseRightClick;
                    scanObjectInfoRightClick.m_eControlTarget = SiEScanObjectControlTarget.eSOCT_ScanControl;
                    responseData.m_ScanObjectInfo = scanObjectInfoRightClick;
                    break;
            }

            // Applied last, so the response carries ItemInfo's entry ID after every other change
            // above.
            responseData.m_ToolAidItemInfo.m_sEntryID = ItemInfo.m_sEntryID;
        }

        #endregion
    }
}
