/*
 * Builds the preset list shown as the master side of the preset/parameter editor. Incoming
 * parameter-set updates arrive through OnUpdate and OnUpdateOriginalValue as per-preset add,
 * delete or change actions, which are applied to the item view-models and to the kept original
 * value. User actions on items, and the header's add button, turn into preset command messages
 * built from that original value and sent through the selection list manager. Filter text narrows
 * the list. The window header and the add button's visibility and enabled state are recomputed
 * after each update and each change of current item.
 */
using System;
using VelleVan.Consts;
using FenraNo.Commands;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using FenraNo;
using FenraNo.CustomControls;
using SiCommonGUI.Resources;

namespace SiCommonGUI.ViewModel
{
  /// <summary>
  /// Is the view-model for the preset list in the preset gallery
  /// </summary>
  public class SiCPresetEditorViewModel : SiCMasterDetailControlViewModel<SiSParameterSetDTOInfo>
  {
    #region >> Constructor

    /// <summary>
    /// Creates the command before InitializeHeaderItems, because the header button copies the
    /// command reference at initialization and would otherwise hold null.
    /// </summary>
    public SiCPresetEditorViewModel()
    {
      AddPresetCommand = new SiCRelayCommand(AddPresetCommandExecute, CanAddPresetCommandExecute);

      // The item count is not shown in this list's header.
      ShowItemsCount = false;

      InitializeHeaderItems();
    }

    #endregion // Constructor

    #region >> Properties

    /// <summary>
    /// Gets a relay command to add a new preset
    /// </summary>
    public SiCRelayCommand AddPresetCommand { get; private set; }

    /// <summary>
    /// Gets the current preset state.
    /// </summary>
    public SiEPresetState CurrentPresetState { get; private set; }

    /// <summary>
    /// Gets or sets the filter text for filtering the presets.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string FilterPresetsText
    {
      get { return (string)GetValue(FilterPresetsTextProperty); }
      set { SetValue(FilterPresetsTextProperty, value); }
    }

    /// <summary>
    /// Refreshes the collection view so the filter runs again with the new text, then recomputes
    /// the item count. A change to null is ignored.
    /// </summary>
    private static void FilterPresetsTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCPresetEditorViewModel item = sender as SiCPresetEditorViewModel;
      if (item != null && args.NewValue != null)
      {
        item.Items.View.Refresh();
        item.InvalidateItemsCount();
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the filter text is focused.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool IsFilterTextKeyboardFocused
    {
      get { return (bool)GetValue(IsFilterTextKeyboardFocusedProperty); }
      set { SetValue(IsFilterTextKeyboardFocusedProperty, value); }
    }

    #endregion // Properties

    #region >> DependencyProperties

    /// <summary>
    /// Defaults to an empty string, so FilterPresets can read Length without a null check until a
    /// null is set.
    /// </summary>
    public static readonly DependencyProperty FilterPresetsTextProperty =
        DependencyProperty.Register("FilterPresetsText", typeof(string), typeof(SiCPresetEditorViewModel),
        new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(FilterPresetsTextPropertyChanged)));

    public static readonly DependencyProperty IsFilterTextKeyboardFocusedProperty =
        DependencyProperty.Register("IsFilterTextKeyboardFocused", typeof(bool), typeof(SiCPresetEditorViewModel),
        new FrameworkPropertyMetadata(false));

    #endregion // DependencyProperties

    #region >> Methods

    #region InvalidateHeader

    /// <summary>
    /// The header's add-preset button, created once in InitializeHeaderItems and shown, hidden,
    /// enabled or disabled by several later methods.
    /// </summary>
    private SiCMasterDetailControlHeaderItemButtonViewModel _addPresetButton;

    private void InvalidateHeaderItems(SiSParameterSetDTOInfo updateValue)
    {
      if (_addPresetButton != null)
      {
        // In selection mode the add button is hidden. A null update or any other mode shows it.
        if (updateValue != null && updateValue.m_bIsSelectionModeEnabled == true)
        {
          _addPresetButton.IsVisible = false;
        }
        else
        {
          _addPresetButton.IsVisible = true;
        }
      }
    }

    #endregion // InvalidateHeader

    #region Initialize

    /// <summary>
    /// Starts hidden, so the button only appears once OnUpdate has run InvalidateHeaderItems with
    /// data that is not in selection mode.
    /// </summary>
    private void InitializeHeaderItems()
    {
      _addPresetButton = new SiCMasterDetailControlHeaderItemButtonViewModel();
      _addPresetButton.ContentGeometry = SiCFlatIconsExtensions.GetGeometry(SiEFlatIcons.FLAT_AddNewItem);
      _addPresetButton.Command = AddPresetCommand;
      _addPresetButton.Description = SiCLanguageManager.TranslateString("IDS_CopyPreset");
      _addPresetButton.IsVisible = false;
      HeaderItemsVM.Add(_addPresetButton);
    }

    #endregion // Initialize

    #region Filter

    /// <summary>
    /// Serves as the collection view's filter predicate through GetItemsFilter.
    /// </summary>
    private bool FilterPresets(object element)
    {
      var filtered = true;
      
      var item = element as SiCPresetEditorItemViewModel;

      // Filtering starts at three characters. For example "ab" keeps every item, while "abc" keeps
      // only headers containing "abc" in any letter case. Elements that are not preset items
      // always pass.
      if (item != null && FilterPresetsText.Length > 2)
      {
        filtered = item.Header.ToLower().Contains(FilterPresetsText.ToLower());
      }

      return filtered;
    }

    #endregion // Filter

    #region InvokeCommand

    /// <summary>
    /// Builds the message from OriginalValue, stamps it with the command and the item's group
    /// description, and sends it as an apply click on the preset selection target.
    /// </summary>
    private void SendPresetMessage(SiCPresetEditorItemViewModel item, SiEPresetCommand command)
    {
      if (item != null)
      {
        var param = OriginalValue;
        param.m_ePresetCommand = command;
        // Factory items report their cached header as the group description, and other items
        // report their current header.
        if (item.IsFactory)
        {
          param.m_sGroupDescription = item.HeaderCache;
        }
        else
        {
          param.m_sGroupDescription = item.Header;
        }
        var msgData = new SiSMessageWFASelectionListData();
        msgData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.eTgt_Preset, SiESelectionTargetKind.defaultTargetKind);
        msgData.selectionClickType = SiESelectionClickType.eClkTypeApply;
        msgData.m_ParameterSetDTOInfo = param;

        Controls.SelectionList.SiCSelectionListManager.Instance.Send(msgData);
      }
    }

    #endregion // InvokeCommand

    #region Invalidate

    /// <summary>
    /// Sets Header (and, in CerecPro style, SubText) from the current preset state and the selected
    /// item.
    /// </summary>
    private void InvalidateHeaderProperty()
    {
      // When the state is not customized, the header is the presets text plus the selected item's
      // name. When it is customized, only a fixed header text is shown.
      if (this.CurrentPresetState != SiEPresetState.eCstmzd)
      {
        var mainHeader = SiCLanguageManager.TranslateString("IDS_PresetsHeader");

        var presetHeader = string.Empty;
        if (mainHeader != null)
        {
          presetHeader = mainHeader.ToString();
        }

        var itemHeader = string.Empty;
        var notEditable = SiCLanguageManager.TranslateString("IDS_NotEditablePreset");

        // In Compact style the item name is left out, so the header is the presets text alone.
        if (this.Items.View != null && SiCThemeSettings.CurrentControlStyle != EControlStyle.Compact)
        {
          if (this.Items.View.CurrentItem != null && this.Items.View.CurrentItem is SiCPresetEditorItemViewModel)
          {
            var item = this.Items.View.CurrentItem as SiCPresetEditorItemViewModel;
            itemHeader = item.Header;

            // If the translated not-editable marker appears after the start of the item header,
            // CerecPro style cuts it from the header and shows it as SubText instead. A marker at
            // index 0, or no marker, clears SubText.
            var indexOfNotEditable = itemHeader.IndexOf(notEditable);

            if (indexOfNotEditable > 0 && SiCThemeSettings.CurrentControlStyle == EControlStyle.CerecPro)
            {
              itemHeader = itemHeader.Remove(indexOfNotEditable);
              this.SetCurrentValue(SubTextProperty, notEditable);
            }
            else
            {
              this.SetCurrentValue(SubTextProperty, null);
            }

          }
          else if (ItemsVM != null)
          {
            // Used only when the view has no current item. The loop does not stop at the first
            // hit, so the last selected item supplies the header.
            foreach (SiCPresetEditorItemViewModel item in ItemsVM)
            {
              if (item.IsSelected)
              {
                itemHeader = item.Header;
                var indexOfNotEditable = itemHeader.IndexOf(notEditable);

                if (indexOfNotEditable > 0 && SiCThemeSettings.CurrentControlStyle == EControlStyle.CerecPro)
                {
                  itemHeader = itemHeader.Remove(indexOfNotEditable);
                  this.SetCurrentValue(SubTextProperty, notEditable);
                }
                else
                {
                  this.SetCurrentValue(SubTextProperty, null);
                }

              }
            }
          }  
        }

        // Joins the two parts with ": " only when an item header exists. For example "Presets" and
        // "Foo" give "Presets: Foo", and an empty item header gives just "Presets".
        this.SetCurrentValue(HeaderProperty, string.Format(@"{0}{1}", presetHeader, string.IsNullOrEmpty(itemHeader) ? itemHeader : string.Format(@": {0}", itemHeader)));
      }
      else
      {
        object header;

        // Compact style uses the plain presets text even in the customized state.
        if (SiCThemeSettings.CurrentControlStyle == EControlStyle.Compact)
        {
          header = SiCLanguageManager.TranslateString("IDS_PresetsHeader");
        }
        else
        {
          header = SiCLanguageManager.TranslateString("IDS_PresetsHeaderCustomized");
        }
        
        if (header != null)
        {
          this.SetCurrentValue(HeaderProperty, header.ToString());
        }
      }
    }

    /// <summary>
    /// Only for Cerec, the add button's enabled state follows the current item's IsNewEnabled. It
    /// is left unchanged when there is no current preset item.
    /// </summary>
    private void UpdateAddPresetButtonIsEnabled()
    {
      if (Managers.SiCApplicationInformationManager.Instance.IsCerec)
      {
        var item = this.Items.View?.CurrentItem as SiCPresetEditorItemViewModel;
        if (item != null && _addPresetButton != null)
        {
          _addPresetButton.IsEnabled = item.IsNewEnabled;
        }
      }
    }

    #endregion // Invalidate

    /// <summary>
    /// Determines whether an item is focused.
    /// </summary>
    public bool IsItemKeyboardFocused()
    {
      // Reports true when the filter box has keyboard focus or any selected item has it. The
      // parent editor uses this to decide whether keys go to the parameter list.
      var focused = false;

      if (IsFilterTextKeyboardFocused)
      {
        focused = true;
      }
      else if (ItemsVM != null)
      {
        foreach (SiCPresetEditorItemViewModel item in ItemsVM)
        {
          if (item.IsSelected && item.IsKeyboardFocused)
          {
            focused = true;
          }
        }
      }

      return focused;
    }

    /// <summary>
    /// Aborts the item edit.
    /// </summary>
    public void AbortItemEdit()
    {
      // Aborts the edit of the first selected item that is in text-edit mode, then stops.
      if (ItemsVM != null)
      {
        foreach (SiCPresetEditorItemViewModel item in ItemsVM)
        {
          if (item.IsSelected && item.IsTextEditable)
          {
            item.AbortEdit();
            return;
          }
        }
      }
    }

    #region >> Overrides

    /// <summary>
    /// Keeps the header text and add button state in step with the current item.
    /// </summary>
    protected override void OnCurrentItemChanged()
    {
      InvalidateHeaderProperty();
      UpdateAddPresetButtonIsEnabled();
    }

    /// <summary>
    /// Provides FilterPresets to the base view so the filter text can hide presets.
    /// </summary>
    protected override Predicate<object> GetItemsFilter()
    {
      return new Predicate<object>(this.FilterPresets);
    }

    /// <summary>
    /// Applies one update message, then calls the base OnUpdate last, so the base runs after the
    /// items and header have changed.
    /// </summary>
    protected override void OnUpdate(SiSParameterSetDTOInfo updateValue)
    {
      SiCLogger.LogWithLoggerName(SiELogLevel.Info, $"2.) SiCPresetEditorVM->{nameof(OnUpdate)}", SiCMessageMemberFormat.MemberToString(updateValue));

      // Sets the add button's visibility before items change, including when the update is null.
      InvalidateHeaderItems(updateValue);

      if (updateValue != null)
      {
        foreach (SiSParameterPresetsInfo preset in updateValue.m_Presets)
        {
          // An add always creates a new item view-model and subscribes both item events, which are
          // unsubscribed again on delete.
          if (preset.eMsgAction == SiEMessageAction.eAdd)
          {
            SiCPresetEditorItemViewModel item = null;
            if (preset != null)
            {
              item = new SiCPresetEditorItemViewModel(preset);
              item.MasterDetailActionTriggered += MasterDetail_ActionTriggered;
              item.DependencyPropertyChanged += PresetEditorItemViewModel_DependencyPropertyChanged;
              ItemsVM.Add(item);
            }
          }
          else
          {
            // Walks backwards by preset ID so that RemoveAt does not shift the indices still to be
            // visited.
            for (int i = ItemsVM.Count - 1; i >= 0; i--)
            {
              var item = ItemsVM[i] as SiCPresetEditorItemViewModel;

              if (item.OriginalValue.m_PresetID == preset.m_PresetID)
              {
                // A delete removes the first match found from the end and stops. Any other action
                // updates every item with that ID in place.
                if (preset.eMsgAction == SiEMessageAction.eDelete)
                {
                  ItemsVM.RemoveAt(i);
                  item.MasterDetailActionTriggered -= MasterDetail_ActionTriggered;
                  item.DependencyPropertyChanged -= PresetEditorItemViewModel_DependencyPropertyChanged;
                  break;
                }
                else
                {
                  item.Update(preset, true);
                }
              }
            }
          }
        }

        // eNOT_SET means the message carries no state, so the previous CurrentPresetState is kept.
        if (updateValue.m_ePresetState != SiEPresetState.eNOT_SET)
        {
          this.CurrentPresetState = updateValue.m_ePresetState;
        }

        this.InvalidateHeaderProperty();
        this.UpdateAddPresetButtonIsEnabled();
      }

      base.OnUpdate(updateValue);
    }

    /// <summary>
    /// Calls the base first, then merges the same per-preset actions into OriginalValue's preset
    /// list, which SendPresetMessage later uses as its template.
    /// </summary>
    protected override void OnUpdateOriginalValue(SiSParameterSetDTOInfo updateValue)
    {
      base.OnUpdateOriginalValue(updateValue);

      if (updateValue != null)
      {
        foreach (var preset in updateValue.m_Presets)
        {
          bool found = false;
          // Searches by ID. A delete removes the match, and any matched preset stops the search,
          // so non-delete actions leave the stored entry unchanged.
          for (int i = OriginalValue.m_Presets.Count - 1; i >= 0; i--)
          {
            var originalPreset = OriginalValue.m_Presets[i];
            if (originalPreset.m_PresetID == preset.m_PresetID)
            {
              if (preset.eMsgAction == SiEMessageAction.eDelete)
              {
                OriginalValue.m_Presets.RemoveAt(i);
              }
              found = true;
              break;
            }
          }

          // An add is appended only when its ID is not already present, which keeps repeated add
          // messages from creating duplicates.
          if (!found && preset.eMsgAction == SiEMessageAction.eAdd)
          {
            OriginalValue.m_Presets.Add(preset);
          }
        }
      }
    }

    #endregion // Overrides

    #endregion // Methods

    #region >> EventHandler

    #region PresetEditorItemViewModel

    /// <summary>
    /// Adding is possible only while at least one factory preset exists in the list.
    /// </summary>
    private bool CanAddPresetCommandExecute(object parameter)
    {
      var canExecute = false;

      if (ItemsVM != null)
      {
        foreach (SiCPresetEditorItemViewModel item in ItemsVM)
        {
          if (item.IsFactory)
          {
            canExecute = true;
            break;
          }
        }
      }

      return canExecute;
    }

    /// <summary>
    /// Picks the preset to copy and sends eCreateUserPreset for it. Nothing is sent if no preset
    /// qualifies.
    /// </summary>
    private void AddPresetCommandExecute(object parameter)
    {
      SiCPresetEditorItemViewModel item = null;

      // For the CR product the selected item is copied, whether or not it is a factory preset.
      if (Managers.SiCApplicationInformationManager.Instance.Product == VelleVan.Consts.EProduct.CR)
      {
        // Use the selected item.
        foreach (SiCPresetEditorItemViewModel curItem in ItemsVM)
        {
          if (curItem.IsSelected)
          {
            item = curItem;
            break;
          }
        }
      }
      else
      {
        // Otherwise the selected item is used only when more than one factory preset exists. With
        // zero or one factory preset, or no selection, the first factory preset is used. For
        // example, with a single factory preset that preset is always copied.
        var factoryCount = 0;
        foreach (SiCPresetEditorItemViewModel curItem in ItemsVM)
        {
          if (curItem.IsFactory)
          {
            factoryCount++;
          }
        }

        if (factoryCount > 1)
        {
          foreach (SiCPresetEditorItemViewModel curItem in ItemsVM)
          {
            if (curItem.IsSelected)
            {
              item = curItem;
              break;
            }
          }
        }
        if (item == null)
        {
          foreach (SiCPresetEditorItemViewModel curItem in ItemsVM)
          {
            if (curItem.IsFactory)
            {
              item = curItem;
              break;
            }
          }
        }
      }

      if (item != null)
      {
        this.SendPresetMessage(item, SiEPresetCommand.eCreateUserPreset);
      }
    }

    #endregion // PresetEditorItemViewModel

    #region MasterDetail

    /// <summary>
    /// Actions raised while IsUpdating is set are dropped, so changes applied from an incoming
    /// update are not sent back as commands.
    /// </summary>
    private void MasterDetail_ActionTriggered(object sender, SiCMasterDetailActionEventArgs<SiEPresetCommand> e)
    {
      if (!IsUpdating)
      {
        var item = sender as SiCPresetEditorItemViewModel;

        // Only the selected item may send its command.
        if (item != null && item.IsSelected)
        {
          this.SendPresetMessage(item, e.CurrentMasterDetailCommand);
        }
      }
    }

    #endregion // MasterDetail

    #region HeaderSearchTextBox

    private void PresetEditorItemViewModel_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Disables the add button while any item is in text-edit mode and re-enables it when none
      // is. UpdateAddPresetButtonIsEnabled may later overwrite this.
      if (e.Property == SiCPresetEditorItemViewModel.IsTextEditableProperty)
      {
        // disable the add button when one or more items are in edit mode
        _addPresetButton.IsEnabled = !ItemsVM.OfType<SiCPresetEditorItemViewModel>().Any(item => item.IsTextEditable);
      }
    }

    /// <summary>
    /// Mirrors the header search box into this view-model. Focus goes to
    /// IsFilterTextKeyboardFocused, and text goes to FilterPresetsText, whose change callback
    /// refreshes the filter.
    /// </summary>
    private void HeaderSearchTextBox_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.Property == SiCMasterDetailControlHeaderItemTextBoxViewModel.IsKeyboardFocusedProperty)
      {
        if (e.NewValue is bool)
        {
          this.IsFilterTextKeyboardFocused = (bool)e.NewValue;
        }
      }
      else if (e.Property == SiCMasterDetailControlHeaderItemTextBoxViewModel.TextProperty)
      {
        if (e.NewValue is string)
        {
          this.FilterPresetsText = (string)e.NewValue;
        }
      }
    }

    #endregion // HeaderSearchTextBox

    #endregion // EventHandler
  }
}
