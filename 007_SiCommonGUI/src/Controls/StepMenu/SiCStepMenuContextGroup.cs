/*
 * Assigns step menu models to context nodes and picks which node shows a menu. Each model added to
 * the observed collection gets a rising instance number and a property-change handler. Adds,
 * removes, resets and key changes trigger reattribution, which puts each model in the node whose
 * anchor matches it, or otherwise in a fallback node registered on first use. Changes to
 * visibility, priority or enablement only trigger reselection, which sorts the nodes with
 * ContextNodeComparer, takes the highest one and refreshes that node's current menu.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using FenraNo.Collections;
using FenraNo.ContextFx;
using FenraNo.Position;

namespace SiCommonGUI.Controls.StepMenu
{
	public class SiCStepMenuContextGroup : SiCContextGroupBase
	{
		private class FallbackAnchor : SiIContextAnchor
		{
			public Point GetAnchorPositionToRoot()
			{
				// NaN coordinates stand for no real position, and IsKeyMatches always fails, so
				// only models that no other anchor matches end up in the fallback node.
				return new Point(double.NaN, double.NaN);
			}

			public SiCContextNode ContextNode { get; set; }

			public bool IsKeyMatches(object key, bool compareExact)
			{
				return false;
			}
		}

		private class ContextNodeComparer : IComparer<SiCContextNode>
		{
			SiCContextNode _wantedNode;

			public ContextNodeComparer(SiCContextNode wantedNode)
			{
				_wantedNode = wantedNode;
			}

			/// <summary>
			/// The sort is ascending, so the greatest node sorts last and is selected.
			/// Non-step-menu nodes rank lowest, and nodes with no menu rank below nodes that have
			/// one. After that, a visible top menu beats a hidden one, and a view-selected node
			/// beats an unselected one. If no rule decides, the result stays 0.
			/// </summary>
			public int Compare(SiCContextNode x, SiCContextNode y)
			{
				int result = 0;

				SiCStepMenuContextNode nodeX = x as SiCStepMenuContextNode;
				SiCStepMenuContextNode nodeY = y as SiCStepMenuContextNode;

				if (nodeX == nodeY)
					result = 0;
				else if (nodeX == null)
					result = -1;
				else if (nodeY == null)
					result = +1;
				else
				{
					// InvalidateStepMenuPriority sorts each node's own list as a side effect, so
					// comparing nodes also reorders their menus.
					SiCStepMenuModel menuX = nodeX.InvalidateStepMenuPriority();
					SiCStepMenuModel menuY = nodeY.InvalidateStepMenuPriority();

					if (menuX == menuY)
						result = 0;
					else if (menuX == null)
						result = -1;
					else if (menuY == null)
						result = +1;
					else if (menuX.IsVisible != menuY.IsVisible)
						result = (menuX.IsVisible) ? +1 : -1;
					else if (nodeX.IsViewSelected != nodeY.IsViewSelected)
						result = nodeX.IsViewSelected.CompareTo(nodeY.IsViewSelected);
					else
					{
						// Priority and creation order only count once one side is MillProgress or
						// above; below that, primary visibility and the wanted node decide first.
						bool isPriorityRelevant = menuX.Priority >= SiEStepMenuPriorities.MillProgress || menuY.Priority >= SiEStepMenuPriorities.MillProgress;

						// Example: if X's menu has MillProgress and Y's has a lower priority,
						// isPriorityRelevant is true and X sorts higher, whatever its primary
						// visibility or the wanted node.
						if (isPriorityRelevant && menuX.Priority != menuY.Priority)
							result = menuX.Priority.CompareTo(menuY.Priority);
						else if (isPriorityRelevant && menuX.InstanceNumber != menuY.InstanceNumber)
							result = menuX.InstanceNumber.CompareTo(menuY.InstanceNumber);
						else if (nodeX.HasPrimaryMenu != nodeY.HasPrimaryMenu)
						{
							result = (nodeX.HasPrimaryMenu) ? 1 : -1;
						}
						else if (nodeX == _wantedNode)
							result = +1;
						else if (nodeY == _wantedNode)
							result = -1;
						else if (menuX.IsEnabled != menuY.IsEnabled)
							result = (menuX.IsEnabled) ? +1 : -1;
					}
				}
				return result;
			}
		}

		readonly FallbackAnchor _fallbackAnchor;
		readonly ObservableCollection<SiCStepMenuModel> _stepMenus;
		int _instanceCounter;
		SiCStepMenuContextNode _fallbackNode;

		internal SiCStepMenuContextNode FallbackNode
		{
			get
			{
				// The fallback anchor is registered the first time its ContextNode is still null;
				// after that the cached node is returned.
				if (_fallbackAnchor.ContextNode == null)
					_fallbackNode = (SiCStepMenuContextNode)RegisterAnchor(_fallbackAnchor);
				return _fallbackNode;
			}
		}

		public SiCStepMenuContextGroup(ObservableCollection<SiCStepMenuModel> stepMenus) : base(null, false)
		{
			_fallbackAnchor = new FallbackAnchor();
			_stepMenus = stepMenus;
			_stepMenus.RegisterItemHelper(StepMenuItemAdded, StepMenuItemRemoved, StepMenuListResetted, true);
		}

		private void StepMenuItemAdded(SiCStepMenuModel stepMenu)
		{
			// Numbers only grow and are never reused, so a menu added later wins instance-number
			// ties.
			stepMenu.InstanceNumber = _instanceCounter++;
			stepMenu.DependencyPropertyChanged += StepMenuPropertyChanged;
			InvalidateNodeAttribution();
		}

		private void StepMenuItemRemoved(SiCStepMenuModel stepMenu)
		{
			stepMenu.DependencyPropertyChanged -= StepMenuPropertyChanged;
			InvalidateNodeAttribution();
		}

		private void StepMenuListResetted()
		{
			InvalidateNodeAttribution();
		}

		/// <summary>
		/// Matches the group itself, any step-menu position key (given directly or as a position
		/// anchor's pattern), or a menu key (given directly or wrapped in a position key).
		/// </summary>
		public override bool IsMatch(object identifier)
		{
			if (identifier == this)
				return true;

			if (identifier is SiCPositionAnchor positionAnchor)
				identifier = positionAnchor.KeyPattern;

			// pattern matching for SiCStepMenuPositionKey
			if (identifier is SiCStepMenuPositionKey)
				return true;

			if (identifier is SiCPositionKey positionKey)
				identifier = positionKey.KeyObject;

			// it's no SiCStepMenuPositionKey, so check if it's at least a menu key
			if (identifier is VelleVan.Consts.SiCMenuKey)
				return true;

			return false;
		}

		protected override SiCContextNode CreateContextNode(SiIContextAnchor anchor)
		{
			return new SiCStepMenuContextNode();
		}

		protected override void UpdateNodeAttribution()
		{
			// Models that left the collection are dropped first, then each remaining model is
			// placed; AddStepMenu moves a model out of its previous node.
			foreach (SiCStepMenuContextNode contextNode in NodeList)
				contextNode.RemoveAllExceptGiven(_stepMenus);

			foreach (SiCStepMenuModel stepMenu in _stepMenus)
			{
				if (FindContextNode(stepMenu) is SiCStepMenuContextNode contextNode)
					contextNode.AddStepMenu(stepMenu);
				else
					FallbackNode.AddStepMenu(stepMenu);
			}
		}

		protected override SiCContextNode CalcSelectedNode(SiCContextNode wantedNode)
		{
			SiCContextNode selectedNode = null;
			IList<SiCContextNode> contextNodeList = NodeList.ToSortedList(new ContextNodeComparer(wantedNode));
			int cnt = contextNodeList.Count;
			if (cnt > 0)
			{
				// The last entry is the highest under the comparer; with no nodes, the result is
				// null.
				selectedNode = contextNodeList[cnt - 1];
				(selectedNode as SiCStepMenuContextNode)?.RefreshCurrentStepMenu();
			}
			return selectedNode;
		}

		private void StepMenuPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			// A key change can move the model to another node, so it needs full reattribution; the
			// other properties only affect ordering.
			if (args.Property == SiCStepMenuModel.GuiElementKeyProperty)
			{
				InvalidateNodeAttribution();
				return;
			}

			if (args.Property == SiCStepMenuModel.IsVisibleProperty
				|| args.Property == SiCStepMenuModel.PriorityProperty
				|| args.Property == SiCStepMenuModel.IsEnabledProperty)
			{
				InvalidateSelection();
			}
		}
	}
}
