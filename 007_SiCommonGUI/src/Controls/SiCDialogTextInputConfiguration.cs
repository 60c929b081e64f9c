using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using VelleVan.Consts;

namespace SiCommonGUI.Controls
{
	/// <summary>
	/// Provides the dialog window configuration for text input.
	/// </summary>
	/// <seealso cref="SiCDialogConfiguration"/>
	public class SiCDialogTextInputConfiguration : SiCDialogConfiguration
	{
		#region private members
		private SiCDialogButton _saveButton;
		private readonly RoutedUICommand _saveButtonCommand = new RoutedUICommand("SaveButtonCommand", "SaveButtonCommand", typeof(SiCDialogTextInputConfiguration));
		#endregion
		
		/// <summary>
		/// Constructs a new object of type SiCDialogTextInputConfiguration.
		/// </summary>
		public SiCDialogTextInputConfiguration()
		{
			// The save button is created once and added to the parent window in Init.
			_saveButton = new SiCDialogButton();
			_saveButton.ButtonType = SiEButtonType.Save;
			_saveButton.Command = SaveButtonCommand;
			DockPanel.SetDock(_saveButton, Dock.Right);
			// As the default button, Enter triggers the save command.
			_saveButton.IsDefault = true;
			DockPanel.SetDock(_saveButton, Dock.Right);
		}

		/// <summary>
		/// Initializes the SiCDialogTextInputConfiguration instance.
		/// </summary>
		/// <param name="parent">Parent window of the configuration</param>
		public override void Init(SiCDialogWindow parent)
		{
			base.Init(parent);
			// Runs after base.Init, so the save button is added to the parent's button items.
			parent.ButtonItems.Add(_saveButton);
		}

		/// <summary>
		/// Registers this configuration instance as command binding on the specified dialog window.
		/// </summary>
		/// <param name="sender">The parent dialog window</param>
		public override void RegisterCommandBindings(UIElement sender)
		{
			base.RegisterCommandBindings(sender);
			sender.CommandBindings.Add(new CommandBinding(SaveButtonCommand, DoSaveButtonCommand, CanDoSaveButtonCommand));
		}

		/// <summary>
		/// Unregisters this configuration instance as command binding from the specified dialog window.
		/// </summary>
		/// <param name="sender">The dialog window from which this instance is to be removed</param>
		public override void UnregisterCommandBindings(UIElement sender)
		{
			base.UnregisterCommandBindings(sender);
			for (int i = sender.CommandBindings.Count - 1; i >= 0; i--)
			{
				if (sender.CommandBindings[i].Command == SaveButtonCommand)
				{
					sender.CommandBindings.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Gets the save command
		/// </summary>
		public RoutedUICommand SaveButtonCommand
		{
			get { return _saveButtonCommand; }
		}

		private void CanDoSaveButtonCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// Parent and Dialog may be null; the conditional access turns that into a failed cast
			// instead of an exception.
			SiCDialogTextInputViewModel textInputViewModel = Parent?.Dialog?.DataContext as SiCDialogTextInputViewModel;
			if (textInputViewModel != null)
			{
				// When the data context is not a text input view model, CanExecute keeps its
				// default of false and saving stays disabled.
				e.CanExecute = textInputViewModel.IsInputComplete && textInputViewModel.IsValid;
			}
		}

		private void DoSaveButtonCommand(object sender, ExecutedRoutedEventArgs e)
		{
			//find the dialog button used and cast it for manual invocation of the standard ButtonClickCommand.
			SiCDialogButton button = e.OriginalSource as SiCDialogButton;
			// Only a save triggered from a SiCDialogButton is forwarded. The shared
			// ButtonClickCommand gets that button as its target, so saving follows the same path
			// as the other dialog buttons.
			if (button != null)
			{
				//invoke the command bound to the buttons Click event
				Parent.ButtonClickCommand.Execute(null, button);
			}
		}
	}
}
