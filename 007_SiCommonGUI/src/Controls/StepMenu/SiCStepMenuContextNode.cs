/*
 * Context node that holds the step menus attributed to one anchor and exposes the one to show.
 * InvalidateStepMenuPriority sorts the list with StepMenuModelComparer and returns the last entry:
 * visible, highest priority, newest, then enabled. RefreshCurrentStepMenu publishes that last
 * entry as CurrentStepMenu, so a sort must come first for it to pick the top menu. Adding and
 * removing keep each model's ContextNode in step with membership. Alignment and target are read
 * from the anchor's step-menu position key.
 */
using System.Collections.Generic;
using System.Windows;
using VelleVan.Consts;
using FenraNo.ContextFx;
using FenraNo.Position;

namespace SiCommonGUI.Controls.StepMenu
{
	internal class SiCStepMenuContextNode : SiCContextNode
	{
		private class StepMenuModelComparer : IComparer<SiCStepMenuModel>
		{
			/// <summary>
			/// The order is ascending: hidden before visible, then by priority, then by instance
			/// number (so the later one wins), then disabled before enabled.
			/// </summary>
			public int Compare(SiCStepMenuModel x, SiCStepMenuModel y)
			{
				int result = 0;
				if (x == y)
					result = 0;
				else if (x == null)
					result = -1;
				else if (y == null)
					result = +1;
				else if (x.IsVisible != y.IsVisible)
					result = (x.IsVisible) ? +1 : -1;
				else if (x.Priority != y.Priority)
					result = x.Priority.CompareTo(y.Priority);
				else if (x.InstanceNumber != y.InstanceNumber)
					result = x.InstanceNumber.CompareTo(y.InstanceNumber);
				else if (x.IsEnabled != y.IsEnabled)
					result = (x.IsEnabled) ? +1 : -1;
				return result;
			}
		}

		private const string PropCurrentStepMenu = "CurrentStepMenu";

		static readonly List<SiEMenuTarget> _nupsiRightTargets = new List<SiEMenuTarget> { SiEMenuTarget.ORTHO_SETUP_2D, SiEMenuTarget.ORTHO_SETUP_3D, SiEMenuTarget.ORTHO_SETUP_ANALYSIS };
		static readonly List<SiEMenuTarget> _nupsiLeftTargets = new List<SiEMenuTarget>();
		readonly List<SiCStepMenuModel> _stepMenus;
		SiCStepMenuModel _currentStepMenu;

		public SiCStepMenuModel CurrentStepMenu
		{
			get { return _currentStepMenu; }
			set
			{
				if (_currentStepMenu != value)
				{
					_currentStepMenu = value;
					OnPropertyChanged(PropCurrentStepMenu);
					// HorizontalNupsiAlignment and MenuTarget are announced too, so bindings
					// re-read them whenever the current menu changes.
					OnPropertyChanged("HorizontalNupsiAlignment");
					OnPropertyChanged("MenuTarget");
				}
			}
		}

		public bool HasPrimaryMenu
		{
			get
			{
				bool hasPrimaryMenu = false;
				// The result is true if any menu has primary visibility; the loop visits every
				// entry.
				for (int i = _stepMenus.Count - 1; i >= 0; i--)
				{
					if (_stepMenus[i].IsPrimaryVisibility)
					{
						hasPrimaryMenu = true;
					}
				}
				return hasPrimaryMenu;
			}
		}

		public HorizontalAlignment HorizontalNupsiAlignment
		{
			get
			{
				HorizontalAlignment horizontalNupsiAlignment = HorizontalAlignment.Center;
				// Alignment applies only when the configuration enables it. The three ortho setup
				// targets give Right, and _nupsiLeftTargets is empty, so the result is Right or
				// Center.
				if (SiCommonGUI.Managers.SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.IsNupsiAligning )
				{
					SiEMenuTarget? menuTarget = ((Anchor as SiCPositionAnchor)?.KeyPattern as SiCStepMenuPositionKey)?.Key.GetTarget();
					if (menuTarget is SiEMenuTarget menu)
					{
						if (_nupsiRightTargets.Contains(menu))
						{
							horizontalNupsiAlignment = HorizontalAlignment.Right;
						}
						else if (_nupsiLeftTargets.Contains(menu))
						{
							horizontalNupsiAlignment = HorizontalAlignment.Left;
						}
					}
				}
				return horizontalNupsiAlignment;
			}
		}

		public SiEMenuTarget MenuTarget
		{
			get
			{
				SiEMenuTarget menuTarget = SiEMenuTarget.UNDEFINED;
				if (Anchor is SiCPositionAnchor positionAnchor)
				{
					if ((positionAnchor.KeyPattern as SiCStepMenuPositionKey)?.Key.GetTarget() is SiEMenuTarget target)
					{
						menuTarget = target;
					}
				}
				return menuTarget;
			}
		}

		public SiCStepMenuContextNode()
		{
			_stepMenus = new List<SiCStepMenuModel>();
		}

		private void RemoveStepMenu(SiCStepMenuModel item)
		{
			// ContextNode is cleared only when this node owns the model and it was actually in the
			// list.
			if ((item.ContextNode == this) && (_stepMenus.Remove(item)))
				item.ContextNode = null;
		}

		public void AddStepMenu(SiCStepMenuModel item)
		{
			SiCStepMenuContextNode prevNode = item.ContextNode as SiCStepMenuContextNode;
			// Adding a model to the node it already belongs to does nothing, which prevents
			// duplicate entries.
			if (prevNode != this)
			{
				if (prevNode != null)
					prevNode.RemoveStepMenu(item);

				_stepMenus.Add(item);
				item.ContextNode = this;
			}
		}

		public void RefreshCurrentStepMenu()
		{
			int cnt = _stepMenus.Count;
			// The last entry is assigned only when it differs from the current one; an empty list
			// sets the current menu to null.
			if (cnt > 0 && _stepMenus[cnt - 1] != CurrentStepMenu)
			{
				CurrentStepMenu = _stepMenus[cnt - 1];
			}
			else if (cnt == 0)
			{
				CurrentStepMenu = null;
			}
		}

		public SiCStepMenuModel InvalidateStepMenuPriority()
		{
			SiCStepMenuModel selectedMenu = null;
			int cnt = _stepMenus.Count;
			if (cnt > 0)
			{
				_stepMenus.Sort(new StepMenuModelComparer());
				selectedMenu = _stepMenus[cnt - 1];
			}
			return selectedMenu;
		}

		public void RemoveAllExceptGiven(ICollection<SiCStepMenuModel> stepMenus)
		{
			// Iterating backwards keeps RemoveAt from skipping entries.
			for (int i = _stepMenus.Count - 1; i >= 0; i--)
			{
				if (!stepMenus.Contains(_stepMenus[i]))
				{
					_stepMenus[i].ContextNode = null;
					_stepMenus.RemoveAt(i);
				}
			}
		}

		public override bool IsMatch(object identifier)
		{
			bool isMatching;
			// A model is matched by its GuiElementKey rather than by the model itself.
			if (identifier is SiCStepMenuModel stepMenu)
				isMatching = base.IsMatch(stepMenu.GuiElementKey);
			else
				isMatching = base.IsMatch(identifier);

			return isMatching;
		}

		public override string ToString()
		{
			return string.Format("{0}: Anchor='{1}', Menu='{2}'", GetType().Name, Anchor, (object)CurrentStepMenu ?? "<null>");
		}
	}
}
