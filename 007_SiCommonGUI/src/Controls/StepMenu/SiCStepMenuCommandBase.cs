using System;
using System.Windows;
using System.Windows.Input;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Base;
using FenraNo.Diagnostics;
using FenraNo.Manager;
using FenraNo.Markup;
using FenraNo.StepMenu;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.StepMenu
{
	/// <summary>
	///     Base command for <see cref="SiCStepMenuProxy" />.
	/// </summary>
	public abstract class SiCStepMenuCommandBase : SiCCommandExpression<Object>
	{
		#region Fields

		private SiEMenuItemCommand itemCommand;

		#endregion

		#region Properties

		/// <summary>
		///     Does execute-override enable the <see cref="ICommand" />?.
		/// </summary>
		public bool CanExecuteOverride
		{
			get => _canExecuteOverride;
			set
			{
				// Raising requery after the change lets bound controls re-evaluate their enabled
				// state at once.
				_canExecuteOverride = value;
				OnCanExecuteChanged();
			}
		}
		private bool _canExecuteOverride;

		#endregion

		#region Constructors

		/// <summary>
		///     Default constructor-
		/// </summary>
		/// <param name="targetObject">The target object.</param>
		/// <param name="targetProperty">The target property.</param>
		/// <param name="itemCommand">Command Step Menu Item.</param>
		protected SiCStepMenuCommandBase(object targetObject, DependencyProperty targetProperty, SiEMenuItemCommand itemCommand)
			: base(targetObject, targetProperty)
			=> this.itemCommand = itemCommand;

		/// <summary>
		///     Constructs command with <see cref="targetProperty" /> set to <see langword="null" />.
		/// </summary>
		/// <param name="item">Step menu item to watch in this command.</param>
		/// <param name="itemCommand">Command to execute on Step Menu Item.</param>
		protected SiCStepMenuCommandBase(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand = SiEMenuItemCommand.None)
			: base(item, null)
			=> this.itemCommand = itemCommand;

		#endregion

		#region Overridden methods

		/// <summary>
		///     Method to determines whether this <see cref="ICommand" /> can execute
		///     in its current state.
		/// </summary>
		/// <param name="parameter">Data used by the <see cref="ICommand" />.</param>
		/// <returns><see langword="true" />, if this <see cref="ICommand" /> can be executed; otherwise, <see langword="false" />.</returns>
		protected override bool CanExecute(Object parameter)
		{
			if (_canExecuteOverride)
				return false;

			// if keyboard is locked
			// and force enabled commands should not be enabled
			// -> ignore further checks and return false
			if (SiCKeyboardManager.Instance.IsLocked && !SiCContextBarManager.Instance.IsForceEnableContextBarCommands)
				return false;

			return TryExecuteInternal(parameter, false);
		}

		/// <summary>
		///     Defines the <see cref="ICommand" /> method to be called on Button-Press.
		/// </summary>
		/// <param name="parameter">Data used by the <see cref="ICommand" />.</param>
		protected override void Execute(Object parameter)
			=> TryExecuteInternal(parameter, true);

		#endregion

		#region Virtual Methods


		/// <summary>
		///     Raised, when <see cref="SiCStepMenuCommandBase" /> can be executes this command action.
		/// </summary>
		/// <param name="key">Root step menu</param>
		/// <param name="item">Full step menu Item</param>
		/// <param name="itemCommand">Step menu command</param>
		/// <param name="itemFunction">Step menu function</param>
		protected abstract void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction);

		#endregion

		#region Methods

		/// <summary>
		/// Returns true only when an item is found, is enabled and visible, has a non-None command
		/// and function, passes the lock and confirm checks and yields a menu key. OnExecute runs
		/// only when execute is true, so CanExecute and Execute share the same rules.
		/// </summary>
		private bool TryExecuteInternal(Object parameter, Boolean execute)
		{
			// process command parameter
			SiEMenuItemCommand itemCommand = this.itemCommand;
			// None means the item's own MenuItemFunction is used further down.
			SiEMenuItemFunction itemFunction = SiEMenuItemFunction.None;
			SiCStepMenuItemProxy<SiEMenuItemFunction> item = null;

			if (parameter != null)
			{
				// Enum parameters are tested before string; any other non-null value is treated as
				// a step menu item.
				if (parameter is SiEMenuItemCommand)
				{
					// item command parameter is only set when calling a command
					// from a GUI element through SiCControlAction
					
					// NOTE:
					// SiCControlAction passes item function as CommandParameter
					// but due to it is a styleless action, it cannot access the bound StepMenuItemProxy
					// so it uses SiEMenuItemCommand

					itemCommand = (SiEMenuItemCommand)parameter;
				}
				else if (parameter is SiEMenuItemFunction)
				{
					// A function passed as parameter takes priority over the item's own function.
					itemFunction = (SiEMenuItemFunction)parameter;
				}
				else if (parameter is string)
				{
					// parameter is only set for selected item when this method is called by HasItemCommand method
					// by the command binding of an other element
					// -> command cannot use its binding and so it should use SiEMenuItemCommand.Selected as fallback

					if (itemCommand == SiEMenuItemCommand.None)
					{
						// ToLower makes the match case-insensitive. Unknown strings leave the
						// command at None, which makes the result false later. A command set in
						// the constructor is never replaced by a string.
						switch (((string)parameter).ToLower())
						{
							case "selected":
								itemCommand = SiEMenuItemCommand.Selected;
								break;

							case "ok":
								itemCommand = SiEMenuItemCommand.Ok;
								break;

							case "cancel":
								itemCommand = SiEMenuItemCommand.Cancel;
								break;
						}
					}
				}
				else
				{
					// if none of the previous items would have been matched
					// we assume the parameter to be a step menu item
					// and we directly use this item
					item = SiCStepMenuHelper.GetStepMenuItem(parameter);
				}
			}

			// The item is resolved in order: parameter, then TargetObject itself, then
			// TargetObject's DataContext.
			if (item == null)
			{
				// get target item
				item = TargetObject as SiCStepMenuItemProxy<SiEMenuItemFunction>;

				if (item == null)
				{
					// get step menu item
					Object dataContext = (TargetObject as DependencyObject).GetDataContext(false);
					// A missing DataContext is only logged; item stays null and the result is
					// false.
					if (dataContext == null)
					{
						SiCLogger.WarningDevelopmentWithSource(this, "{0} has empty DataContext", TargetObject);
					}
					else
					{
						item = dataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;

						// The wrong-type warning is only built when development logging is on, so
						// GetType is not called otherwise.
						if (SiCLogger.IsDevelopmentLoggingEnabled && item == null)
						{
							SiCLogger.WarningDevelopmentWithSource(this, "{0} has DataContext-Type '{1}' but must have SiCStepMenuItemProxy<SiEMenuItemFunction>",
							                                  TargetObject, dataContext.GetType().FullName);
						}
					}
				}
			}

			// command can only be enabled if target is enabled
			if (item == null || !item.IsEnabled || !item.IsVisible)
				return false;

			// check if parameter-passed item function has higher priority
			if (itemFunction == SiEMenuItemFunction.None)
			{ 
			   itemFunction = item.MenuItemFunction;
			}

			// Both values are needed for OnExecute; either one left at None blocks the command.
			if (itemCommand == SiEMenuItemCommand.None || itemFunction == SiEMenuItemFunction.None)
				return false;

			// if keyboard is locked
			// and force enabled commands are set
			// and item is not context bar item
			// -> return false
			if (SiCKeyboardManager.Instance.IsLocked &&
			    SiCContextBarManager.Instance.IsForceEnableContextBarCommands &&
			    !SiCContextBarManager.IsContextBarFunction(item.MenuItemFunction))
				return false;

			// check step menu item command availability
			if (itemCommand != SiEMenuItemCommand.Selected)
			{
				// Selected skips the confirm flags; commands other than Ok and Cancel are not
				// checked here.
				if (itemCommand == SiEMenuItemCommand.Ok && !item.IsConfirmOkEnabled)
					return false;

				if (itemCommand == SiEMenuItemCommand.Cancel && !item.IsConfirmCancelEnabled)
					return false;
			}

			// get root stepmenu key
			var stepMenu = ((DependencyObject)item.Parent) as SiCStepMenuProxy<SiEMenuItemFunction>;
			SiCMenuKey key = SiCStepMenuHelper.GetStepMenuKey(stepMenu);
			// Only sub step items fall back to the key of their parent item's menu.
			if (key == null && item.IsSubStep)
			{
				// get key from parent of parent if it is a menu-less sub step item
				key = SiCStepMenuHelper.GetStepMenuKey(item.ParentStepMenuItem?.Parent);
			}

			// Without a root key OnExecute cannot be called, so the command reports as not
			// executable.
			if (key == null)
				return false;

			if (execute)
				OnExecute(key, item, itemCommand, itemFunction);

			return true;
		}

		/// <summary>
		///     Raises <see cref="CommandManager.InvalidateRequerySuggested" /> which Handle <see cref="CommandManager.RequerySuggested" /> and raise command.
		/// </summary>
		protected void OnCanExecuteChanged()
			=> CommandManager.InvalidateRequerySuggested();

		#endregion
	}
}
