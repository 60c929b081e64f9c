/*
 * Decides whether a step menu item command may run, and runs it. The command parameter may be a
 * command, a function, a command name string, or an object from which an item is resolved.
 * Otherwise the item comes from the target object or its data context. TryExecuteInternal runs the
 * same checks for both CanExecute and Execute and calls the subclass OnExecute only in the second
 * case. CanExecuteOverride and a locked keyboard block availability, and changing the override
 * asks WPF to re-query commands.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.Markup;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
	public abstract class SiCStepMenuCommandBase : SiCCommandExpression<object>
	{
		private const string SelectedCommandKey = "selected";
		private const string OkCommandKey = "ok";
		private const string CancelCommandKey = "cancel";

		SiEMenuItemCommand itemCommand;

		protected abstract void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction);

		protected SiCStepMenuCommandBase(object targetObject, DependencyProperty targetProperty, SiEMenuItemCommand itemCommand) : base(targetObject, targetProperty)
		{
			this.itemCommand = itemCommand;
		}

		protected SiCStepMenuCommandBase(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand = SiEMenuItemCommand.Undefined) : base(item, null)
		{
			this.itemCommand = itemCommand;
		}

		/// <summary>
		/// When true, this disables the command: CanExecute returns false whenever it is set.
		/// </summary>
		private bool _canExecuteOverride;
		public bool CanExecuteOverride
		{
			get => _canExecuteOverride;
			set
			{
				_canExecuteOverride = value;
				OnCanExecuteChanged();
			}
		}

		protected override bool CanExecute(object parameter)
		{
			if (_canExecuteOverride ||
				SiCKeyboardManager.Instance.IsLocked)
			{
				return false;
			}
			return TryExecuteInternal(parameter, false);
		}

		/// <summary>
		/// Unlike CanExecute, this path does not consult CanExecuteOverride or the keyboard lock;
		/// it only reruns the item checks.
		/// </summary>
		protected override void Execute(object parameter)
		{
			TryExecuteInternal(parameter, true);
		}

		private bool TryExecuteInternal(object parameter, bool execute)
		{
			SiEMenuItemCommand command = this.itemCommand;
			SiEMenuItemFunction function = SiEMenuItemFunction.Undefined;
			SiCStepMenuItemProxy<SiEMenuItemFunction> item = null;
			if (parameter != null)
			{
				if (parameter is SiEMenuItemCommand)
					command = (SiEMenuItemCommand)parameter;
				else if (parameter is SiEMenuItemFunction)
					function = (SiEMenuItemFunction)parameter;
				else if (parameter is string commandAsString)
				{
					// A string names the command only when none was fixed at construction. The
					// match ignores case through ToLower, so "OK" gives Ok, and an unknown string
					// leaves the command Undefined.
					if (command == SiEMenuItemCommand.Undefined)
					{
						var lowerCommandStr = commandAsString.ToLower();

						if (lowerCommandStr == SelectedCommandKey)
							command = SiEMenuItemCommand.Selected;
						else if (lowerCommandStr == OkCommandKey)
							command = SiEMenuItemCommand.Ok;
						else if (lowerCommandStr == CancelCommandKey)
							command = SiEMenuItemCommand.Cancel;
					}
				}
				else
					item = SiCStepMenuHelper.GetStepMenuItem(parameter);
			}

			// The item is looked for in this order: from the parameter, then the target object
			// itself, then its data context. A missing or wrongly typed data context only produces
			// a warning when development logging is on.
			if (item == null)
			{
				item = TargetObject as SiCStepMenuItemProxy<SiEMenuItemFunction>;
				if (item == null)
				{
					var dataContext = SiCWpfTools.GetDataContext(TargetObject as DependencyObject, false);
					if (dataContext == null)
					{
						if (SiCLogger.IsDevelopmentLoggingEnabled)
							SiCDebugHelper.WarningWithSource(this, "{0} has empty DataContext", TargetObject);
					}
					else
					{
						item = dataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;
						if (SiCLogger.IsDevelopmentLoggingEnabled && (item == null))
							SiCDebugHelper.WarningWithSource(this, "{0} has DataContext-Type '{1}' but must have SiCStepMenuItemProxy<SiEMenuItemFunction>", TargetObject, dataContext.GetType().FullName);
					}
				}
			}
			if (item == null || !item.IsEnabled || !item.IsVisible)
				return false;

			// A function passed as the parameter takes precedence over the item's own function.
			if (function == SiEMenuItemFunction.Undefined)
				function = item.MenuItemFunction;

			// Both the command and the function must be known, so an item with an Undefined
			// function can never run without an explicit function parameter.
			if ((command == SiEMenuItemCommand.Undefined) || (function == SiEMenuItemFunction.Undefined))
				return false;

			if ((command == SiEMenuItemCommand.Selected) && !item.IsSelectionEnabled)
				return false;

			if ((command == SiEMenuItemCommand.Ok) && !item.IsConfirmOkEnabled)
				return false;

			if ((command == SiEMenuItemCommand.Cancel) && !item.IsConfirmCancelEnabled)
				return false;

			// The key comes from the item's parent menu, so an item whose parent gives no key can
			// never run.
			SiCMenuKey key = SiCStepMenuHelper.GetStepMenuKey(item.Parent as SiCStepMenuProxy<SiEMenuItemFunction>);
			if (key == null)
				return false;

			if (execute)
				OnExecute(key, item, command, function);
			return true;
		}

		protected void OnCanExecuteChanged()
		{
			// InvalidateRequerySuggested makes WPF re-query CanExecute for every command, not only
			// this one.
			CommandManager.InvalidateRequerySuggested();
		}
	}
}
