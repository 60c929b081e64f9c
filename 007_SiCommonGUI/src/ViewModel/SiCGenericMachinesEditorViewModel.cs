/*
 * Wires a master/detail editor for generic machines. The base class builds the panes through two
 * overrides: the master pane is a machine list view model and the detail pane is a machine
 * property view model. Up and Down keys step through the property list while neither a machine
 * item nor the filter box has keyboard focus. Otherwise Return, Enter, Escape and Tab set
 * SetFocusSwitch to end text editing. OnUpdate subscribes to the master's text-editing event while
 * the widget is visible and drops it when the widget is hidden, so the detail pane is disabled
 * while a machine name is being edited.
 */
namespace SiCommonGUI.ViewModel
{
    using VelleVan;
    using VelleVan.Consts;
    using FenraNo.CustomControls;
    using FenraNo.Manager;
    using System.Windows.Input;

    public class SiCGenericMachinesEditorViewModel : SiCMasterDetailEditorViewModel<SiSConfigGenericMachinesInfo>
    {
        /// <summary>
        /// Both panes stay open, because collapsing is switched off before any update arrives.
        /// </summary>
        public SiCGenericMachinesEditorViewModel()
        {
            IsMasterCollapsible = false;
            IsDetailCollapsible = false;
        }

        /// <summary>
        /// The base class calls this to build the master pane's data context, and the handlers
        /// below cast CurrentMasterControlDataContext back to this type.
        /// </summary>
        protected override SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo> GetMasterControlDataContext() => new SiCMachineEditorViewModel();

        protected override SiCMasterDetailControlViewModel<SiSConfigGenericMachinesInfo> GetDetailControlDataContext() => new SiCMachinePropertyEditorViewModel();

        protected override void OnPreviewKeyDown(KeyEventArgs args)
        {
            var machinesVM = CurrentMasterControlDataContext as SiCMachineEditorViewModel;
            var machinePropertiesVM = CurrentDetailControlDataContext as SiCMachinePropertyEditorViewModel;

            // The first branch runs when IsItemKeyboardFocused finds neither a selected machine
            // item nor the filter text box holding keyboard focus. The arrow keys then move the
            // property list's current entry and are marked handled.
            if (args != null && !machinesVM.IsItemKeyboardFocused())
            {
                if (args.Key == Key.Down)
                {
                    machinePropertiesVM.MoveCurrentToNext();
                    args.Handled = true;
                }
                else if (args.Key == Key.Up)
                {
                    machinePropertiesVM.MoveCurrentToPrevious();
                    args.Handled = true;
                }
            }
            // Special case for editing content in ListView
            else
            {
                // IMPORTANT:
                // HandledEventsToo="True" for "PreviewKeyDown" MUST be set in DataTemplate for editing SiCHashSet (in XAML).
                // So args.Handled is every time false.
                if (args.Key == Key.Return || args.Key == Key.Enter)// config edit mode aborted (text box unfocused)
                {
                    SetFocusSwitch = true;
                }
                else if (args.Key == Key.Escape) // for setting old values in name string
                {
                    // Escape first restores the selected item's previous text through
                    // AbortItemEdit, then requests the focus switch.
                    machinesVM.AbortItemEdit();                     // HACK !!!
                    SetFocusSwitch = true;
                }
                else if (args.Key == Key.Tab)// for jumping through all items via tab, otherwise text box focus remains
                {
                    SetFocusSwitch = true;
                }
            }
        }

        protected override void OnUpdate(SiSConfigGenericMachinesInfo updateValue)
        {
            // The base update runs before the title and event wiring below.
            base.OnUpdate(updateValue);

            if (updateValue != null)
            {
                // The title is taken from the translation only while it is still empty, so later
                // updates keep it.
                if (string.IsNullOrEmpty(Title))
                {
                    if (SiCLanguageManager.TranslateString("IDS_GenericMachinesHeader") is object text)
                    {
                        Title = text.ToString();
                    }
                }

                if (updateValue.isVisible == true) // widget is visible
                {
                    if (CurrentMasterControlDataContext is SiCMachineEditorViewModel machinesVM)
                    {
                        // Removing before adding keeps exactly one subscription when several
                        // visible updates arrive in a row. Without the removal, each update would
                        // attach the handler again and it would run once per update.
                        machinesVM.IsItemTextEditingChanged -= ItemTextEditingChanged;
                        machinesVM.IsItemTextEditingChanged += ItemTextEditingChanged;
                    }
                }
                // widget is hidden
                else if (CurrentMasterControlDataContext is SiCMachineEditorViewModel machinesVM)
                {
                    machinesVM.IsItemTextEditingChanged -= ItemTextEditingChanged;
                }
            }
        }

        private void ItemTextEditingChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (CurrentDetailControlDataContext is SiCMachinePropertyEditorViewModel machinePropertiesVM &&
                e.NewValue is bool machineTextEditingChanged) // true if in edit mode, false otherwise
            {
                // Entering edit mode (NewValue true) sets IsDetailEnabled to false, and leaving it
                // (false) enables the detail pane again.
                IsDetailEnabled = !machineTextEditingChanged;
            }
        }
    }
}
