using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Helpers;
using FenraNo.CustomControls;
using SiCommonGUI.Resources;
using FenraNo.Manager;
using SiCommonGUI.Controls.SelectionList;
using FenraNo.Commands;

namespace SiCommonGUI.ViewModel
{
  /// <summary>
  ///  Master ViewModel displaying available Machines for CONFIGURATOR_GENERIC_MACHINES selection list.
  /// </summary>
  /// <remarks>
  ///  Provides only one property to be changed: IsSelected
  ///  Trigger event: MasterDetailActionTriggered
  /// </remarks>
  /// <seealso cref="SiCommonGUI.ViewModel.SiCMasterDetailControlViewModel{VelleVan.Consts.SiSConfigGenericMachinesInfo}" />
  public class SiCMachineEditorViewModel : SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo>
  {
    #region Constructor

    /// <summary>
    /// The header always starts with the add-machine button.
    /// </summary>
    public SiCMachineEditorViewModel()
      : base()
    {
      InitializeHeaderItems();
    }

    #endregion //Constructor

    #region Filter and Sort

    /// <summary>
    /// The <see cref="DependencyProperty"/> for <see cref="FilterMachinesText"/>.
    /// </summary>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachinesText"/>
    public static readonly DependencyProperty FilterMachinesTextProperty = DependencyProperty.Register("FilterMachinesText", typeof(string), typeof(SiCMachineEditorViewModel), new FrameworkPropertyMetadata(string.Empty, FilterMachinesTextPropertyChanged));

    /// <summary>
    /// Gets or sets the current filter Machines text.
    /// </summary>
    /// <value>
    /// String value.
    /// </value>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachinesTextProperty"/>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachines"/>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachinesTextPropertyChanged"/>
    [Browsable(false)]
    public string FilterMachinesText
    {
      get { return (string)GetValue(FilterMachinesTextProperty); }
      set { SetValue(FilterMachinesTextProperty, value); }
    }

    /// <summary>
    /// Raises the <see cref="E:FilterMachinesTextPropertyChanged" /> event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachinesTextProperty"/>
    private static void FilterMachinesTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
      SiCMachineEditorViewModel viewModel = sender as SiCMachineEditorViewModel;
      if (viewModel != null && args.NewValue != null)
      {
        viewModel.Items.View.Refresh();
        viewModel.InvalidateItemsCount();
      }
    }

    #endregion Filter and Sort

    #region Keyboards Focus

    /// <summary>
    /// The <see cref="DependencyProperty"/> for <see cref="IsFilterTextKeyboardFocused"/>.
    /// </summary>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.IsFilterTextKeyboardFocused"/>
    public static readonly DependencyProperty IsFilterTextKeyboardFocusedProperty = DependencyProperty.Register("IsFilterTextKeyboardFocused", typeof(bool), typeof(SiCMachineEditorViewModel), new FrameworkPropertyMetadata(false));

    /// <summary>
    /// Gets or sets if current filter text has keyboard focus.
    /// </summary>
    /// <value>
    /// <c>true</c> if filter text has keyboard focus; otherwise, <c>false</c>.
    /// </value>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.IsFilterTextKeyboardFocusedProperty"/>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachinesText"/>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.HeaderItemsVM"/>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.ItemsVM"/>
    [Browsable(false)]
    public bool IsFilterTextKeyboardFocused
    {
      get { return (bool)GetValue(IsFilterTextKeyboardFocusedProperty); }
      set { SetValue(IsFilterTextKeyboardFocusedProperty, value); }
    }

    #endregion Keyboards Focus

    #region Private methods

    /// <summary>
    ///  Initializes default header Items for Master/Detail ViewModel.
    /// </summary>
    /// <seealso cref="SiCMasterDetailControlHeaderItemButtonViewModel"/>
    private void InitializeHeaderItems()
    {
      //HeaderAddCommand
      Object description = SiCLanguageManager.TranslateString("IDS_MachinesHeaderAddCommand", String.Empty);
      SiCMasterDetailControlHeaderItemButtonViewModel addNewCommand = new SiCMasterDetailControlHeaderItemButtonViewModel();
      addNewCommand.ContentGeometry = SiEFlatIcons.FLAT_AddNewItem.GetGeometry();
      addNewCommand.Command = new SiCRelayCommand(AddNewCommandExecute, CanAddNewCommandExecute);
      if (description != null)
      {
        addNewCommand.Description = description.ToString();
      }
      HeaderItemsVM.Add(addNewCommand);
    }

    /// <summary>
    /// Filters machines based on the filter text settings.
    /// If the filter text is longer than two characters, the Header of the machine
    /// has to contain it (case insensitive).
    /// </summary>
    /// <param name="element">Single element that will be used for filtering.</param>
    /// <returns>
    /// True if the <paramref name="element" /> matches the filter.
    /// </returns>
    /// <seealso cref="SiCommonGUI.ViewModel.SiCMachineEditorViewModel.FilterMachinesText" />
    private bool FilterMachines(object element)
    {
      bool retval = true;

      SiCMachineEditorItemViewModel viewModel = element as SiCMachineEditorItemViewModel;
      if (viewModel != null && FilterMachinesText.Length > 2)
      {
        retval = viewModel.Header.ToLower().Contains(FilterMachinesText.ToLower());
      }

      return retval;
    }

    /// <summary>
    ///  Sends the current machine updated state to the CONFIGURATOR  which fires an event then to MachineEditor.
    /// </summary>
    /// <param name="currentMachineCommand">The machine command to send.</param>
    /// <param name="id">The machine identifier.</param>
    /// <param name="machineInfo">The machine information.</param>
    private void SendCurrentState(SiEGenericMachinesCommand currentMachineCommand, int id, SiSMachineInfo machineInfo = null)
    {
      // Works on a deep copy so that clearing the lists below never alters OriginalValue. The
      // message carries only the command, its id and at most the one given machine. The property
      // list is always dropped.
      SiSConfigGenericMachinesInfo updatedConfigGenericMachineInfo = SiCDeepCopyHelper.DeepCopy(OriginalValue);
      updatedConfigGenericMachineInfo.m_Machines = null;
      if (machineInfo != null)
      {
        updatedConfigGenericMachineInfo.m_Machines = new List<SiSMachineInfo>() { machineInfo };
      }
      updatedConfigGenericMachineInfo.m_MachineProperties = null;
      updatedConfigGenericMachineInfo.m_eMachineCommand = currentMachineCommand;
      updatedConfigGenericMachineInfo.m_CommandID = id;
      var message = new SiSMessageWFASelectionListData()
      {
        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.CONFIGURATOR_GENERIC_MACHINES, SiESelectionTargetKind.DESIGN),
        selectionClickType = SiESelectionClickType.NORMAL,
        m_ConfigGenericMachineInfo = updatedConfigGenericMachineInfo
      };

      SiCSelectionListManager.Instance.Send(message);
    }

    #endregion //Private methods

    #region Public methods

    /// <summary>
    ///  Determines whether item keyboard is focused.
    /// </summary>
    /// <returns><c>true</c> if a selected item or the filter text has keyboard focus; otherwise, <c>false</c>.</returns>
    public bool IsItemKeyboardFocused()
    {
      bool retval = false;
      if (ItemsVM != null)
      {
        foreach (var item in ItemsVM)
        {
          SiCMachineEditorItemViewModel tempItem = item as SiCMachineEditorItemViewModel;
          if ((tempItem.IsSelected == true && tempItem.IsKeyboardFocused == true)
              || IsFilterTextKeyboardFocused == true)
          {
            retval = true;
          }
        }
      }
      return retval;
    }

    /// <summary>
    ///  Abort the current machine item edit.
    /// </summary>
    public void AbortItemEdit()
    {
      if (ItemsVM != null)
      {
        foreach (var item in ItemsVM)
        {
          SiCMachineEditorItemViewModel tempItem = item as SiCMachineEditorItemViewModel;
          if (tempItem.IsSelected == true && tempItem.IsTextEditable == true)
          {
            tempItem.AbortEdit();
            return;
          }
        }
      }
    }

    #endregion Public methods

    #region SiCMasterDetailControlViewModel overrides

    protected override Predicate<object> GetItemsFilter()
    {
      return new Predicate<object>(FilterMachines);
    }

    /// <summary>
    /// Each incoming machine carries an action. ADD adds an item only when no item has the same
    /// machine id, so a repeated ADD creates no duplicate. DEL removes the matching item. Any other
    /// action updates the matching items in place.
    /// </summary>
    protected override void OnUpdate(SiSConfigGenericMachinesInfo updateValue)
    {
      base.OnUpdate(updateValue);

      if (updateValue != null)
      {
        if (String.IsNullOrEmpty(Header))
        {
          Object header = SiCLanguageManager.TranslateString("IDS_MachinesHeader", String.Empty);
          if (header != null)
          {
            Header = header.ToString();
          }
        }

        foreach (var machine in updateValue.m_Machines)
        {
          if (machine.eMsgAction == SiEMessageAction.ADD)
          {
            SiCMachineEditorItemViewModel item = null;
            if (machine != null)
            {
              bool found = true;
              // found stays true only when no existing item has this machine id.
              for (int i = ItemsVM.Count - 1; i >= 0; --i)
              {
                SiCMachineEditorItemViewModel currentItem = ItemsVM[i] as SiCMachineEditorItemViewModel;
                if (currentItem.OriginalValue.m_MachineID == machine.m_MachineID)
                {
                  found = false;
                  break;
                }
              }
              if (found == true)
              {
                item = new SiCMachineEditorItemViewModel(machine);
                item.MasterDetailActionTriggered += MasterDetail_ActionTriggered;
                ItemsVM.Add(item);
              }
            }
          }
          else
          {
            for (int i = ItemsVM.Count - 1; i >= 0; --i)
            {
              SiCMachineEditorItemViewModel item = ItemsVM[i] as SiCMachineEditorItemViewModel;
              if (item.OriginalValue.m_MachineID == machine.m_MachineID)
              {
                if (machine.eMsgAction == SiEMessageAction.DEL)
                {
                  // The loop walks backwards so RemoveAt does not shift items that are still to be
                  // checked. Unsubscribing keeps the removed item from sending further commands.
                  ItemsVM.RemoveAt(i);
                  item.MasterDetailActionTriggered -= MasterDetail_ActionTriggered;
                  break;
                }
                else
                {
                  // There is no break here, so every item with this id receives the update.
                  item.Update(machine, true);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Keeps OriginalValue.m_Machines in step with the incoming actions, because SendCurrentState
    /// copies it. DEL removes the matching entry, and ADD appends only when the id is absent. Other
    /// actions leave the list unchanged here.
    /// </summary>
    protected override void OnUpdateOriginalValue(SiSConfigGenericMachinesInfo updateValue)
    {
      base.OnUpdateOriginalValue(updateValue);

      if (updateValue != null)
      {
        foreach (var machine in updateValue.m_Machines)
        {
          bool machineFound = false;
          for (int i = OriginalValue.m_Machines.Count - 1; i >= 0; --i)
          {
            var currentMachine = OriginalValue.m_Machines[i];
            if (currentMachine.m_MachineID == machine.m_MachineID)
            {
              if (machine.eMsgAction == SiEMessageAction.DEL)
              {
                OriginalValue.m_Machines.RemoveAt(i);
              }
              machineFound = true;
              break;
            }
          }
          if (machineFound == false && machine.eMsgAction == SiEMessageAction.ADD)
          {
            OriginalValue.m_Machines.Add(machine);
          }
        }
      }
    }

    #endregion SiCMasterDetailControlViewModel overrides

    #region Command

    private bool CanAddNewCommandExecute(object parameter)
    {
      return true;
    }

    private void AddNewCommandExecute(object parameter)
    {
      // No machine info is attached, and Int32.MinValue is sent in place of any item's id.
      SendCurrentState(SiEGenericMachinesCommand.ADD_MACHINE, Int32.MinValue);
    }

    #endregion //Command

    #region Handler

    /// <summary>
    /// Only actions from the selected item are forwarded. Only CHANGE_MACHINE_PROPERTY_NOTIFY
    /// carries the item's current machine info; other commands send just the command and the item
    /// id.
    /// </summary>
    private void MasterDetail_ActionTriggered(object sender, SiCMasterDetailActionEventArgs<SiEGenericMachinesCommand> e)
    {
      SiCMachineEditorItemViewModel machine = sender as SiCMachineEditorItemViewModel;
      if (machine != null && machine.IsSelected == true)
      {
        SiSMachineInfo requestMachine = null;
        if (e.CurrentMasterDetailCommand == SiEGenericMachinesCommand.CHANGE_MACHINE_PROPERTY_NOTIFY)
        {
          requestMachine = machine.GetMachineInfo();
        }
        SendCurrentState(e.CurrentMasterDetailCommand, machine.Id, requestMachine);
      }
    }

    /// <summary>
    /// Mirrors the header search box's focus and text into this viewmodel. Values of any other type
    /// are ignored.
    /// </summary>
    private void HeaderSearchTextBox_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (e.Property == SiCMasterDetailControlHeaderItemTextBoxViewModel.IsKeyboardFocusedProperty && e.NewValue is bool)
      {
        IsFilterTextKeyboardFocused = (bool)e.NewValue;
      }
      else if (e.Property == SiCMasterDetailControlHeaderItemTextBoxViewModel.TextProperty && e.NewValue is string)
      {
        FilterMachinesText = (string)e.NewValue;
      }
    }

    #endregion Handler
  }
}
