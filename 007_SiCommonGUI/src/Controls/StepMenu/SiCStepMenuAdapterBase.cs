/*
 * Drives one step menu's lifecycle from a single visibility flag. Setting IsVisible to true builds
 * a create message, lets a subclass fill its items, and hands the message to the shared menu
 * manager singleton; setting it to false sends a delete message. Updates and re-creation use the
 * same message path. A lock flag stops a create or update from starting while another is running.
 * Each message sent carries a command factory, the primary-visibility choice and a priority, all
 * taken from overridable hooks.
 */
using System.Collections.Generic;
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
	public abstract class SiCStepMenuAdapterBase : DependencyObject
	{
		bool _isVisible;
		bool? _isPrimaryVisibility = false;
		bool? _isStatebarVisibleOnCreate;
		bool _lockMenu;

		protected abstract SiCMenuKey CreateMenuKey();

		protected bool LockMenu { get { return _lockMenu; } }
		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				if (_isVisible != value)
				{
					_isVisible = value;
					// Only a real change triggers a create or delete, so assigning the same value
					// twice sends nothing.
					OnIsVisibleChanged();
				}
			}
		}

		private void OnIsVisibleChanged()
		{
			if (IsVisible)
				CreateMenu(_isPrimaryVisibility);
			else
				DeleteMenu();
		}

		public SiCStepMenuAdapterBase(bool? isPrimaryVisibility = null, bool? isStatebarVisibleOnCreate = null)
		{
			_isPrimaryVisibility = isPrimaryVisibility;
			// A null statebar value means SendToMenuManager leaves every item's statebar
			// visibility untouched.
			_isStatebarVisibleOnCreate = isStatebarVisibleOnCreate;
		}

		void CreateMenu(bool? isPrimaryVisibility)
		{
			// A create requested while another create or update is running on this adapter is
			// dropped, not queued.
			if (!_lockMenu)
			{
				_lockMenu = true;
				try
				{
					var menu = CreateMenuData(SiEMessageAction.Create);
					CreateAndUpdateMenuOverride(menu, SiEMessageAction.Create);
					var proxy = SendToMenuManager(menu, isPrimaryVisibility);
					OnMenuCreated(proxy, menu);
				}
				finally
				{
					// The finally block releases the lock even if a subclass hook or the manager
					// throws, so later creates and updates are not blocked for good.
					_lockMenu = false;
				}
			}
		}

		/// <summary>
		/// This sends a delete without checking the lock or IsVisible, and it leaves IsVisible
		/// unchanged.
		/// </summary>
		public void DeleteMenu()
		{
			var menu = CreateMenuData(SiEMessageAction.Delete);
			SendToMenuManager(menu, null);
			OnMenuDeleted();
		}

		public void ReCreateMenu()
		{
			if (IsVisible)
			{
				// The delete always goes out, but if the lock is held the following create is
				// skipped and the menu stays deleted.
				DeleteMenu();
				CreateMenu(_isPrimaryVisibility);
			}
		}

		public void UpdateMenu()
		{
			// Updates are ignored while hidden, so a hidden adapter sends no update messages.
			if (!_lockMenu && IsVisible)
			{
				_lockMenu = true;
				try
				{
					var menu = CreateMenuData(SiEMessageAction.Update);
					CreateAndUpdateMenuOverride(menu, SiEMessageAction.Update);
					var proxy = SendToMenuManager(menu, null);
					OnMenuUpdated(proxy, menu);
				}
				finally
				{
					_lockMenu = false;
				}
			}
		}

		protected SiSMessageGUIMenuData CreateMenuData(SiEMessageAction msgAction)
		{
			SiSMessageGUIMenuData menuData = new SiSMessageGUIMenuData();
			// Each message gets a fresh key from the subclass and an empty item list, which
			// CreateAndUpdateMenuOverride is expected to fill.
			menuData.menuKey = CreateMenuKey();
			menuData.eMsgAction = msgAction;
			menuData.items = new List<SiSMenuItem>();
			return menuData;
		}

		protected SiCStepMenuModel SendToMenuManager(SiSMessageGUIMenuData data, bool? isPrimaryVisibility)
		{
			// The statebar default applies only when the constructor got a value: true maps to
			// SimpleTV and false to Hidden. Only items still Undefined with action Create are
			// changed, so any explicit setting is kept.
			if (data.items != null && _isStatebarVisibleOnCreate.HasValue)
			{
				SiEMenuItemStatebarVisibility statebarVisibility = (_isStatebarVisibleOnCreate.Value) ? (SiEMenuItemStatebarVisibility.SimpleTV) : (SiEMenuItemStatebarVisibility.Hidden);
				foreach (var item in data.items)
				{
					if ((item.eStatebarVisibility == SiEMenuItemStatebarVisibility.Undefined) && (item.eMsgAction == SiEMessageAction.Create))
					{
						item.eStatebarVisibility = statebarVisibility;
					}
				}
			}

			// Update and delete pass null here, so only creates carry a primary-visibility
			// request.
			var extendedData = new SiCStepMenuExtendedData(CreateCommandOverride, isPrimaryVisibility);
			extendedData.Priority = GetPriorityOverride();
			return SiCStepMenuManager.Instance.ProcessMessage(data, extendedData);
		}

		/// <returns>SiEStepMenuPriorities Normal by default</returns>
		protected virtual SiEStepMenuPriorities GetPriorityOverride()
		{
			return SiEStepMenuPriorities.Normal;
		}

		protected virtual void OnMenuCreated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu)
		{
		}

		protected virtual void OnMenuUpdated(SiCStepMenuModel stepMenuProxy, SiSMessageGUIMenuData menu)
		{
		}
		protected virtual void OnMenuDeleted()
		{
		}

		protected virtual void CreateAndUpdateMenuOverride(SiSMessageGUIMenuData menu, SiEMessageAction itemAction)
		{
		}

		protected virtual System.Windows.Input.ICommand CreateCommandOverride(SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand command)
		{
			// By default every item command routes its execution back to this adapter's OnExecute.
			return new SiCStepMenuCommand(item, command, OnExecute);
		}

		protected virtual void OnExecute(SiCMenuKey key, SiCStepMenuItemProxy<SiEMenuItemFunction> item, SiEMenuItemCommand itemCommand, SiEMenuItemFunction itemFunction)
		{
		}
	}
}
