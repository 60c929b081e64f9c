/*
 * Keeps the machine list of the master pane in step with incoming configuration updates and turns
 * user actions into selection-list messages. OnUpdate adds, updates or removes item view models by
 * m_MachineID according to each machine's message action. OnUpdateOriginalValue applies the same
 * adds and deletes to OriginalValue.m_Machines, which SendCurrentState deep-copies as the base of
 * every outgoing message. A filter text narrows the shown items once it is longer than two
 * characters. When an item enters text edit mode, the header buttons and all other items are
 * disabled, and the change is forwarded through IsItemTextEditingChanged to the owning editor.
 */
namespace SiCommonGUI.ViewModel
{
    using VelleVan.Consts;
    using SiCommonGUI.Controls.SelectionList;
    using SiCommonGUI.Helpers;
    using SiCommonGUI.Resources;
    using SiCommonResources.Enums;
    using FenraNo;
    using FenraNo.Base;
    using FenraNo.Collections;
    using FenraNo.CustomControls;
    using FenraNo.Manager;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;

    public class SiCMachineEditorViewModel : SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo>
    {
        #region Dependency property

        /// <summary>
        /// The property is registered with a change callback, so every new filter text refreshes
        /// the item view.
        /// </summary>
        public static readonly DependencyProperty FilterMachinesTextProperty =
            DependencyProperty.Register(nameof(FilterMachinesText), typeof(string), typeof(SiCMachineEditorViewModel),
                new FrameworkPropertyMetadata(string.Empty,
                    new PropertyChangedCallback(FilterMachinesTextPropertyChanged), null));

        [Browsable(false)]
        public string FilterMachinesText
        {
            get => (string)GetValue(FilterMachinesTextProperty);
            set => SetValue(FilterMachinesTextProperty, value);
        }

        private static void FilterMachinesTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is SiCMachineEditorViewModel machinesVM && args.NewValue is not null)
            {
                // Refreshing the view applies FilterMachines again to every item, and
                // InvalidateItemsCount then lets the count follow the new filter.
                var collectionViewSource = machinesVM.Items as CollectionViewSource;
                collectionViewSource.View.Refresh();
                machinesVM.InvalidateItemsCount();
            }
        }

        /// <summary>
        /// HeaderSearchTextBox_DependencyPropertyChanged mirrors the header search box's focus
        /// state into this property, and IsItemKeyboardFocused reads it.
        /// </summary>
        public static readonly DependencyProperty IsFilterTextKeyboardFocusedProperty =
            DependencyProperty.Register(nameof(IsFilterTextKeyboardFocused), typeof(bool), typeof(SiCMachineEditorViewModel),
                new FrameworkPropertyMetadata(false));

        [Browsable(false)]
        public bool IsFilterTextKeyboardFocused
        {
            get => (bool)GetValue(IsFilterTextKeyboardFocusedProperty);
            set => SetValue(IsFilterTextKeyboardFocusedProperty, value);
        }

        #endregion

        #region Internal SiCMachineEditorViewModel related

        /// <summary>
        /// Raised with the same arguments as an item's edit-mode change, so a listener can read
        /// NewValue as the new edit state.
        /// </summary>
        internal event EventHandler<DependencyPropertyChangedEventArgs> IsItemTextEditingChanged;

        #endregion

        #region Constructor

        public SiCMachineEditorViewModel()
        {
            InitializeHeaderItems();
        }

        /// <summary>
        /// Adds the single "add new" header button, which sends a New command. Its description is
        /// set only when the translation lookup returns a value.
        /// </summary>
        private void InitializeHeaderItems()
        {
            var text = SiCLanguageManager.TranslateString("IDS_MachinesHeaderAddCommand");
            var addCommand = new SiCMasterDetailControlHeaderItemButtonViewModel();
            addCommand.ContentGeometry = SiEFlatIcons.FLAT_AddNewItem.GetGeometry();
            addCommand.Command = new FenraNo.Commands.SiCRelayCommand(AddNewCommandExecute, CanAddNewCommandExecute);
            if (text != null)
            {
                addCommand.Description = text.ToString();
            }
            HeaderItemsVM.Add(addCommand);
        }

        #endregion

        #region Filtering

        private bool FilterMachines(object element)
        {
            bool result = true;
            // Filtering starts at three characters. With "ab" every machine is shown, while with
            // "abc" only machines whose header contains "abc", ignoring case, pass.
            if (element is SiCMachineEditorItemViewModel machine && FilterMachinesText.Length > 2)
            {
                result = machine.Header.ToLower().Contains(FilterMachinesText.ToLower());
            }
            return result;
        }

        #endregion

        #region Send current state

        /// <summary>
        /// Builds a message from a copy of the stored configuration with both lists cleared. The
        /// copy carries at most one machine (for rename), the command and the id. For example,
        /// AddNewCommandExecute sends eCommand_Machine_New with id int.MinValue and no machine.
        /// </summary>
        private void SendCurrentState(SiEGenericMachinesCommand currentMachineCommand, int id, SiSMachineInfo machineInfo = null)
        {
            // The deep copy keeps the clearing below from touching OriginalValue itself.
            SiSConfigGenericMachinesInfo info = OriginalValue.DeepCopy();
            info.m_Machines = null;
            if (machineInfo != null)
            {
                info.m_Machines = new List<SiSMachineInfo>() { machineInfo };
            }
            info.m_MachineProperties = null;
            info.m_eMachineCommand = currentMachineCommand;
            info.m_CommandID = id;

            var wfaselectionListData = new SiSMessageWFASelectionListData
            {
                selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SELECTION_TARGET_GENERIC_MACHINE),
                selectionClickType = SiESelectionClickType.SELECTION_CLICK_SELECTION,
                m_ConfigGenericMachineInfo = info
            };

            SiCSelectionListManager.Instance.Send(wfaselectionListData);
        }

        #endregion

        #region Public

        public bool IsItemKeyboardFocused()
        {
            var keyboardFocused = false;
            if (ItemsVM is not null)
            {
                // The result is true if any selected item has keyboard focus or the filter box
                // does. Because the filter flag is checked inside the loop, it only counts when
                // ItemsVM has at least one item, and an empty list returns false.
                foreach (SiCMachineEditorItemViewModel item in ItemsVM)
                {
                    if ((item.IsSelected && item.IsKeyboardFocused) || IsFilterTextKeyboardFocused)
                    {
                        keyboardFocused = true;
                    }
                }
            }
            return keyboardFocused;
        }

        /// <summary>
        /// Only the first selected item that is in text edit mode is reverted, and the method
        /// returns right after it.
        /// </summary>
        public void AbortItemEdit()
        {
            if (ItemsVM is not null)
            {
                foreach (SiCMachineEditorItemViewModel item in ItemsVM)
                {
                    if (item.IsSelected && item.IsTextEditable)
                    {
                        item.AbortEdit();
                        return;
                    }
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The base class uses this predicate as the filter for the items view, so it decides which
        /// machines are shown.
        /// </summary>
        protected override Predicate<object> GetItemsFilter()
        {
            return FilterMachines;
        }

        protected override void OnUpdate(SiSConfigGenericMachinesInfo updateValue)
        {
            base.OnUpdate(updateValue);

            if (updateValue is not null)
            {
                // The header is taken from the translation only while it is still empty.
                if (string.IsNullOrEmpty(Header))
                {
                    if (SiCLanguageManager.TranslateString("IDS_MachinesHeader") is object text)
                    {
                        Header = text.ToString();
                    }
                }

                // Each machine entry carries an action. New adds an item unless one with the same
                // m_MachineID already exists, Delete removes the matching item, and any other
                // action updates the matching items in place.
                foreach (var machine in updateValue.m_Machines)
                {
                    if (machine.eMsgAction == SiEMessageAction.eMessageAction_New)
                    {
                        SiCMachineEditorItemViewModel machinesVM = null;
                        if (machine is not null)
                        {
                            var isNewMachine = true;
                            // A New entry whose ID is already listed is ignored, so a repeated New
                            // update does not create a second item.
                            for (var j = ItemsVM.Count - 1; j >= 0; j--)
                            {
                                var machineVM = ItemsVM[j] as SiCMachineEditorItemViewModel;
                                if (machineVM.OriginalValue.m_MachineID == machine.m_MachineID)
                                {
                                    isNewMachine = false;
                                    break;
                                }
                            }
                            if (isNewMachine)
                            {
                                machinesVM = new SiCMachineEditorItemViewModel(machine);
                                machinesVM.MasterDetailActionTriggered += MasterDetail_ActionTriggered;
                                machinesVM.IsTextEditingChanged += MachineEditorItem_IsTextEditingChanged;
                                ItemsVM.Add(machinesVM);
                                // An item that arrives already in text edit mode gets the same
                                // handling as a live switch to edit mode, which disables the
                                // headers and the other items.
                                if (machinesVM.IsTextEditable) // if item is edited manually
                                {
                                    MachineEditorItem_IsTextEditingChanged(machinesVM, new DependencyPropertyChangedEventArgs(SiCMachineEditorItemViewModel.IsTextEditableProperty, false, true));
                                }
                            }
                        }
                    }
                    else
                    {
                        // The scan runs backwards so that RemoveAt does not shift the indexes
                        // still to be visited.
                        for (var j = ItemsVM.Count - 1; j >= 0; j--)
                        {
                            var machineVM = ItemsVM[j] as SiCMachineEditorItemViewModel;
                            if (machineVM.OriginalValue.m_MachineID == machine.m_MachineID)
                            {
                                if (machine.eMsgAction == SiEMessageAction.eMessageAction_Delete)
                                {
                                    // After removal, the handlers are detached and a true-to-false
                                    // edit change is raised for the removed item, so the headers
                                    // and the remaining items are enabled again.
                                    ItemsVM.RemoveAt(j);
                                    machineVM.MasterDetailActionTriggered -= MasterDetail_ActionTriggered;
                                    machineVM.IsTextEditingChanged -= MachineEditorItem_IsTextEditingChanged;
                                    MachineEditorItem_IsTextEditingChanged(machineVM, new DependencyPropertyChangedEventArgs(SiCMachineEditorItemViewModel.IsTextEditableProperty, true, false));
                                    break;
                                }
                                // Non-delete actions update the item in place, and the loop
                                // continues, so every item with this ID is updated.
                                machineVM.Update(machine, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps OriginalValue.m_Machines matching the list. Delete removes the stored entry with
        /// the same ID, New appends only when no entry with that ID exists, and other actions leave
        /// the stored list unchanged.
        /// </summary>
        protected override void OnUpdateOriginalValue(SiSConfigGenericMachinesInfo updateValue)
        {
            base.OnUpdateOriginalValue(updateValue);

            if (updateValue is not null)
            {
                foreach (var machine in updateValue.m_Machines)
                {
                    var machineFound = false;
                    for (var i = OriginalValue.m_Machines.Count - 1; i >= 0; i--)
                    {
                        var machineInfo = OriginalValue.m_Machines[i];
                        if (machineInfo.m_MachineID == machine.m_MachineID)
                        {
                            if (machine.eMsgAction == SiEMessageAction.eMessageAction_Delete) // item deleted
                            {
                                OriginalValue.m_Machines.RemoveAt(i);
                            }
                            machineFound = true;
                            break;
                        }
                    }

                    if (!machineFound && machine.eMsgAction == SiEMessageAction.eMessageAction_New)
                    {
                        OriginalValue.m_Machines.Add(machine);
                    }
                }
            }
        }

        #endregion

        #region Commands

        private bool CanAddNewCommandExecute(object parameter)
        {
            return true;
        }

        private void AddNewCommandExecute(object parameter)
        {
            // The New command is sent with int.MinValue as its id and without machine info.
            SendCurrentState(SiEGenericMachinesCommand.eCommand_Machine_New, int.MinValue);
        }

        #endregion

        #region Events

        private void MasterDetail_ActionTriggered(object sender, SiCMasterDetailActionEventArgs<SiEGenericMachinesCommand> e)
        {
            // Only actions from the selected item are sent. A rename also carries that item's
            // machine info, and every other command sends the id alone.
            if (sender is SiCMachineEditorItemViewModel machineVM && machineVM.IsSelected)
            {
                SiSMachineInfo machineInfo = null;
                if (e.CurrentMasterDetailCommand == SiEGenericMachinesCommand.eCommand_Machine_Rename)
                {
                    machineInfo = machineVM.GetMachineInfo();
                }
                SendCurrentState(e.CurrentMasterDetailCommand, machineVM.Id, machineInfo);
            }
        }

        /// <summary>
        /// A focus change on the search box is copied into IsFilterTextKeyboardFocused. A text
        /// change goes into FilterMachinesText, whose callback refreshes the filtered view.
        /// </summary>
        private void HeaderSearchTextBox_DependencyPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == SiCMasterDetailControlHeaderItemTextBoxViewModel.IsKeyboardFocusedProperty &&
                e.NewValue is bool isFilterTextKeyboardFocused)
            {
                IsFilterTextKeyboardFocused = isFilterTextKeyboardFocused;
            }
            else if (e.Property == SiCMasterDetailControlHeaderItemTextBoxViewModel.TextProperty &&
                e.NewValue is string filterMachinesText)
            {
                FilterMachinesText = filterMachinesText;
            }
        }

        private void MachineEditorItem_IsTextEditingChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is SiCMachineEditorItemViewModel selectedMachineVM &&
                e.NewValue is bool machineTextEditingChanged) // true if in edit mode, false otherwise
            {
                // Disable and enable headers
                foreach (var item in HeaderItemsVM)
                {
                    if (item is SiCMasterDetailControlHeaderItemViewModel headerItemVM)
                    {
                        headerItemVM.IsEnabled = !machineTextEditingChanged;
                    }
                }
                // Disable and enable other items than current edit item
                foreach (var item in ItemsVM)
                {
                    if (item is SiCMachineEditorItemViewModel machineVM)
                    {
                        // For example, when item 5 enters edit mode, item 5 stays enabled and
                        // every other item is disabled. When it leaves edit mode, all items are
                        // enabled.
                        machineVM.IsEnabled = !machineTextEditingChanged || (machineVM.Id == selectedMachineVM.Id); // if machineTextEditingChanged is true -> disable others than current edit item (with same ID)
                    }
                }

                // The same arguments are passed on, so the owning editor sees the same NewValue.
                IsItemTextEditingChanged?.Invoke(this, e);
            }
        }

        #endregion
    }
}
