using VelleVan.Consts;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Items;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel.Adapters
{
  /// <summary>
  /// Adapter for a configurable control; the kind of item view model and which fields an update may
  /// change depend on m_eControlType.
  /// </summary>
  public class SiCGUIControlInfoAdapterViewModel : SiCListItemInfoAdapterViewModel<VelleVan.Consts.SiSGUIControlInfo>, SiIItemsProvider
  {
    private readonly ObservableCollection<SiCSidePanelItemViewModel> _controlOptionsList;

    private SiCComboBoxViewModel _comboBoxVM;
    private bool _isUpdateRunning;
    private object _selectedItem;

    public override SiESelectionTargetKind SelectionTargetKind => SiESelectionTargetKind.WFAControlOption;

    public override string Header => FenraNo.Manager.SiCLanguageManager.TranslateString($"IDS_{ItemInfo.m_sHeader}", $"{ItemInfo.m_sHeader}");

    public string Hint => FenraNo.Manager.SiCLanguageManager.TranslateString($"IDS_{ItemInfo.m_sDescription}", $"{ItemInfo.m_sDescription}");

    public override object Identifier => ItemInfo.m_iControlID;

    public override bool IsMandatory => ItemInfo.m_bIsMandatory;

    /// <summary>
    /// The warning shows while a mandatory control has no selected option.
    /// </summary>
    public bool IsMandatoryWarningActive => IsMandatory && SelectedItem == null;

    /// <summary>
    /// Only check boxes and radio buttons take their check state from the selection flag of the
    /// info.
    /// </summary>
    public override bool? IsChecked
    {
      get
      {
        if (ItemInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.CheckBox || ItemInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.RadioBtn)
        {
          return ItemInfo.isSelected;
        }

        return base.IsChecked;
      }
    }

    public override bool IsIndented => ItemInfo.m_tsIsIndented ?? false;

    public override bool IsSeparatorHidden => ItemInfo.m_tsIsSeparatorHidden ?? false;

    public override Orientation GroupOrientation => ItemInfo.m_eGroupStackDirection == VelleVan.Consts.SiEGUIControlGroupStackDirection.Horizontal ?
      Orientation.Horizontal : Orientation.Vertical;

    public override ImageSource Icon => SiCSidePanelHelper.GetApplicationImageResource("IDI_{0}32", ItemInfo.m_sDescription);

    /// <summary>
    /// Only combo boxes and radio buttons get an option list; for other types _controlOptionsList
    /// and ItemsView stay null.
    /// </summary>
    public SiCGUIControlInfoAdapterViewModel(SiSGUIControlInfo itemInfo)
     : base(itemInfo, nfo => SiCSidePanelHelper.GetApplicationStringResource("IDS_{0}", nfo.m_sDescription),
        "IDI_{0}32")
    {
      if (itemInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.ComboBox ||
          itemInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.RadioBtn)
      {
        _controlOptionsList = new ObservableCollection<SiCSidePanelItemViewModel>();
        ItemsView = new ListCollectionView(_controlOptionsList);
        // The view shows only options whose adapter is visible, ordered by SortIndex, and
        // refreshes when those properties change.
        SiCSidePanelHelper.InitializeCollectionView(ItemsView, vm => vm.Adapter.IsVisible, new []{ "Adapter.IsVisible" }, new[]{"Adapter.SortIndex"});

        if (itemInfo.m_aControlOptionsList?.Count > 0)
        {
          UpdateOptions(itemInfo.m_aControlOptionsList, true);
        }
      }
    }

    /// <summary>
    /// Each entry is matched to an existing option; Add skips duplicates, and Update or Delete for
    /// an unknown option does nothing.
    /// </summary>
    private void UpdateOptions(List<SiSGUIControlOptionInfo> optionsList, bool resetList)
    {
      if (resetList)
      {
        // Expects the option list to exist; the constructor creates it for combo box and radio
        // button controls only.
        if (_controlOptionsList.Count > 0)
        {
          _controlOptionsList.Clear();
        }
      }

      foreach (var optionInfo in optionsList)
      {
        var vm = _controlOptionsList?.FirstOrDefault(itemVM => itemVM.Adapter.DoesInfoMatch(optionInfo));
        switch (optionInfo.eMsgAction)
        {
          case SiEMessageAction.Add:
            if (vm == null)
            {
              var adapter = SiCListItemInfoAdapterViewModel.GetAdapterFor(optionInfo);
              var itemVM = adapter.GetSidePanelItemVM();
              _controlOptionsList?.Add(itemVM);
            }
            break;
          case SiEMessageAction.Update:
            vm?.Update(optionInfo);
            break;
          case SiEMessageAction.Delete:
            if (vm != null)
            {
              _controlOptionsList?.Remove(vm);
            }
            break;
        }
      }
    }

    /// <summary>
    /// Controls in the FOOTER group get a different button layout and a toggle with no margin.
    /// </summary>
    public override SiCSidePanelItemViewModel GetSidePanelItemVM()
    {
      SiCSidePanelItemViewModel itemVM;
      switch (ItemInfo.m_eControlType)
      {
        case VelleVan.Consts.SiEGUIControlType.Button:
          itemVM = ItemInfo.m_sGroupID == "FOOTER" ? new SiCButtonViewModel(this, true, false, false) : new SiCButtonViewModel(this, true, false, true);
          break;
        case VelleVan.Consts.SiEGUIControlType.IconButton:
          itemVM = new SiCIconButtonViewModel(this);
          break;
        case VelleVan.Consts.SiEGUIControlType.ToggleButton:
          itemVM = ItemInfo.m_sGroupID == "FOOTER" ? new SiCToggleButtonViewModel(this) { HeightCategory = SiEHeightCategory.NoMargin } : new SiCToggleButtonViewModel(this);
          break;
        case VelleVan.Consts.SiEGUIControlType.CheckBox:
          itemVM = new SiCCheckBoxViewModel(this);
          break;
        case VelleVan.Consts.SiEGUIControlType.ComboBox:
          // The combo box is kept so that a new selection can send its response through it.
          _comboBoxVM = new SiCComboBoxViewModel(this, this) { ShowHeader = !SiSStringTemplates.IsIgnore(ItemInfo.m_sHeader) && !string.IsNullOrWhiteSpace(ItemInfo.m_sHeader) };
          itemVM = _comboBoxVM;
          break;
        case VelleVan.Consts.SiEGUIControlType.Header:
          itemVM = new SiCHeaderViewModel(this);
          break;
        case VelleVan.Consts.SiEGUIControlType.HeaderWithIcon:
          itemVM = new SiCHeaderViewModel(this) { HasIcon = true };
          break;
        case VelleVan.Consts.SiEGUIControlType.HeaderWithIconIndentation:
          itemVM = new SiCHeaderViewModel(this) { IsAlignedToSidePanelColumn = true };
          break;
        case VelleVan.Consts.SiEGUIControlType.RadioBtn:
          itemVM = new SiCRadioButtonTextOnlyViewModel(this);
          break;
        case VelleVan.Consts.SiEGUIControlType.Separator:
          itemVM = new SiCSeparatorViewModel(this);
          break;
        case VelleVan.Consts.SiEGUIControlType.Spacer:
          itemVM = new SiCSeparatorViewModel(this) { CurrentSeparatorType = SiCSeparatorViewModel.SeparatorType.Spacer };
          break;
        default:
          // Do not use the default control type. This is a pure fall back. So if the current EXE does not know a control type, it will simply show a header.
          itemVM = new SiCHeaderViewModel(this);
          break;
      }

      return itemVM;
    }

    /// <summary>
    /// Any non-null status sends the copied selection flag inverted; the value of the status itself
    /// is not used.
    /// </summary>
    public override void FillResponseData(VelleVan.Consts.SiSMessageWFASelectionListData responseData, bool? newSelectionStatus, VelleVan.Consts.SiSRangeInfo newRangeInfo)
    {
      responseData.m_GUIControlInfo = SiCDeepCopyHelper.DeepCopy(ItemInfo);
      if (newSelectionStatus != null)
      {
        responseData.m_GUIControlInfo.isSelected = !responseData.m_GUIControlInfo.isSelected;
      }
    }

    protected override object GetIdentifier(SiSGUIControlInfo info)
    {
      return info.m_iControlID;
    }

    /// <summary>
    /// Options are processed before the selection so the selected id can be found in the new list.
    /// </summary>
    public override void Update(SiSGUIControlInfo updateInfo)
    {
      // While set, SelectedItem changes made here send no response back to the host.
      _isUpdateRunning = true;
      try
      {
        base.Update(updateInfo);
        if (updateInfo.m_aControlOptionsList?.Count > 0)
        {
          UpdateOptions(updateInfo.m_aControlOptionsList, updateInfo.m_bResetOptionsList);
        }

        ItemInfo.m_iSelectedControlOptionID = updateInfo.m_iSelectedControlOptionID;
        // update should only be performed if the new selection is different to the current selection
        if ((this._selectedItem as SiCSidePanelItemViewModel)?.Adapter.Identifier.Equals(updateInfo.m_iSelectedControlOptionID) != true)
        {
          // Assumes every option identifier is an int; the cast throws otherwise. An id with no
          // match clears the selection.
          SelectedItem = _controlOptionsList?.FirstOrDefault(optionInfo => (int)optionInfo.Adapter.Identifier == updateInfo.m_iSelectedControlOptionID);
        }

        if (ItemInfo.m_bIsMandatory != updateInfo.m_bIsMandatory)
        {
          ItemInfo.m_bIsMandatory = updateInfo.m_bIsMandatory;
          OnPropertyChanged(nameof(IsMandatory));
          OnPropertyChanged(nameof(IsMandatoryWarningActive));
        }

        if (updateInfo.m_tsIsIndented != null && ItemInfo.m_tsIsIndented != updateInfo.m_tsIsIndented)
        {
          ItemInfo.m_tsIsIndented = updateInfo.m_tsIsIndented;
          OnPropertyChanged(nameof(IsIndented));
        }

        // Header and description are kept when they equal the ignore template; a null value here
        // throws.
        if (!updateInfo.m_sHeader.Equals(SiSStringTemplates.GetIgnore()))
        {
          ItemInfo.m_sHeader = updateInfo.m_sHeader;
          OnPropertyChanged(nameof(Header));
        }

        if (!updateInfo.m_sDescription.Equals(SiSStringTemplates.GetIgnore()))
        {
          ItemInfo.m_sDescription = updateInfo.m_sDescription;
          OnPropertyChanged(nameof(Hint));
          OnPropertyChanged(nameof(Description));
          OnPropertyChanged(nameof(Icon));
        }

        // The selection flag is only taken over for check boxes and radio buttons.
        if (updateInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.CheckBox || updateInfo.m_eControlType == VelleVan.Consts.SiEGUIControlType.RadioBtn)
        {
          ItemInfo.isSelected = updateInfo.isSelected;
          OnPropertyChanged(nameof(IsSelected));
          OnPropertyChanged(nameof(IsChecked));
        }

        if (updateInfo.m_tsIsSeparatorHidden != null)
        {
          ItemInfo.m_tsIsSeparatorHidden = updateInfo.m_tsIsSeparatorHidden;
          OnPropertyChanged(nameof(IsSeparatorHidden));
        }
      }
      finally
      {
        _isUpdateRunning = false;
      }
    }

    public ICollectionView ItemsView { get; }

    /// <summary>
    /// Only a user change to a radio button option with an int id stores that id and sends a
    /// response; the value is stored in every case.
    /// </summary>
    public object SelectedItem
    {
      get => _selectedItem;
      set
      {
        if (!_isUpdateRunning && !Equals(value, _selectedItem))
        {
          var id = (value as SiCRadioButtonViewModel)?.Adapter.Identifier;
          if (id is int iD)
          {
            ItemInfo.m_iSelectedControlOptionID = iD;
            _comboBoxVM.SendResponse(true);
          }
        }

        SetField(ref _selectedItem, value);
        OnPropertyChanged(nameof(IsMandatoryWarningActive));
      }
    }
  }
}
