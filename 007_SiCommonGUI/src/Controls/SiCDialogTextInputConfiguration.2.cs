/*
 * Adds a save button to a text-input dialog and wires up its routed command. Init puts the button
 * into the parent window's button row, and the register and unregister overrides add and remove
 * the binding next to the base class's own bindings. The command is enabled only while the
 * dialog's data context is a SiCDialogTextInputViewModel reporting complete and valid input, and
 * executing it forwards the click to the parent's ButtonClickCommand.
 */
using SiCommonGUI.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SiCommonGUI.Controls
{
    public class SiCDialogTextInputConfiguration : SiCDialogConfiguration
    {
        readonly RoutedUICommand _saveButtonCommand = new RoutedUICommand("SaveButtonCommand", "SaveButtonCommand", typeof(SiCDialogTextInputConfiguration));

        private SiCDialogButton _saveButton;

        public SiCDialogTextInputConfiguration()
        {
            // Created once per configuration and marked IsDefault, so pressing Enter in the window
            // can trigger it.
            _saveButton = new SiCDialogButton();
            _saveButton.ButtonType = VelleVan.Consts.SiEButtonType.SI_BUTTON_TEXTINPUT;
            _saveButton.Command = SaveButtonCommand;
            DockPanel.SetDock(_saveButton, Dock.Right);
            _saveButton.IsDefault = true;
            DockPanel.SetDock(_saveButton, Dock.Right);
        }

        public override void Init(SiCDialogWindow parent)
        {
            base.Init(parent);
            parent.ButtonItems.Add(_saveButton);
        }

        public override void RegisterCommandBindings(UIElement sender)
        {
            base.RegisterCommandBindings(sender);
            sender.CommandBindings.Add(new CommandBinding(SaveButtonCommand, DoSaveButtonCommand, CanDoSaveButtonCommand));
        }

        public override void UnregisterCommandBindings(UIElement sender)
        {
            base.UnregisterCommandBindings(sender);
            // Walks backwards so RemoveAt does not shift entries still to be checked; every
            // binding for the save command is removed.
            for (int i = sender.CommandBindings.Count - 1; i >= 0; i--)
            {
                if (sender.CommandBindings[i].Command == SaveButtonCommand)
                {
                    sender.CommandBindings.RemoveAt(i);
                }
            }
        }

        public RoutedUICommand SaveButtonCommand
        {
            get
            {
                return _saveButtonCommand;
            }
        }

        private void CanDoSaveButtonCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute starts out false, so a missing parent, a missing dialog, or a data
            // context of another type leaves the button disabled.
            SiCDialogTextInputViewModel viewModel = (Parent?.Dialog?.DataContext as SiCDialogTextInputViewModel);

            if (viewModel != null)
            {
                e.CanExecute = (viewModel.IsInputComplete && viewModel.IsValid);
            }
        }

        private void DoSaveButtonCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Only clicks coming from a SiCDialogButton are forwarded, and that button is passed
            // to the parent's command as its target.
            var eventOriginSiCDialogButton = (e.OriginalSource as SiCDialogButton);
            if (eventOriginSiCDialogButton != null)
            {
                this.Parent.ButtonClickCommand.Execute(null, eventOriginSiCDialogButton);
            }
        }
    }
}
