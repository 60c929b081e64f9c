/*
 * Keeps one shared, lazily created list of side panel view models and exposes three live-filtered
 * views over it: group buttons, open panels and docked panels. CreateSidePanel picks a content
 * view model from the selection target and settings, then either wraps it in a new top-level panel
 * or attaches it as sub-content of a parent found by walking each panel's SubContent chain.
 * Lookups and deletion use that same walk. When an admin panel opens, the other exclusive admin
 * panels are closed and a tool-aid message reports the toggle. HideSidePanels and
 * ShowHiddenSidePanels work as a pair through a remembered list.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Content;
using FenraNo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SiCommonGUI.ViewModel.SidePanel;
using SiCommonGUI.ViewModel;

namespace ElteLix.ViewModel.SidePanel
{
	/// <summary>
	/// Manages visibility and state of SidePanels.
	/// </summary>
	public class SiCSidePanelManager : SiCNotificationBase
	{
		/// <summary>
		/// Singleton to prepare replacement of DataContext.Current by MVVM-Message-Manager
		/// </summary>
		private static SiCSidePanelManager _instance;

		/// <summary>
		/// List with all registered SidePanels
		/// </summary>
		private ObservableCollection<SiCSidePanelViewModel> _sidePanels;
		/// <summary>
		/// Holds the panels that HideSidePanels closed, so that ShowHiddenSidePanels reopens
		/// exactly those and no others; it is cleared at the start of each hide and at the end of
		/// each show.
		/// </summary>
		private List<SiCSidePanelViewModel> _sidePanelsToShow = new List<SiCSidePanelViewModel>();

		private ICollectionView _visibleSidePanelsGroupButtonsView;
		public ICollectionView VisibleSidePanelsGroupButtonsView
		{
			get { return _visibleSidePanelsGroupButtonsView; }
		}
		private ICollectionView _openSidePanelsView;
		public ICollectionView OpenSidePanelsView
		{
			get { return _openSidePanelsView; }
		}
		private ICollectionView _dockedSidePanelsView;
		public ICollectionView DockedSidePanelsView
		{
			get { return _dockedSidePanelsView; }
		}

		/// <summary>
		/// Singleton access.
		/// </summary>
		public static SiCSidePanelManager Instance
		{
			// The instance is created on first access, so the constructor and its three collection
			// views are built at that moment and then reused.
			get { return _instance ?? (_instance = new SiCSidePanelManager()); }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private SiCSidePanelManager()
		{
			// All three ListCollectionViews wrap this one collection, so adding or removing a
			// panel here shows up in each view according to its filter. The live-filtering
			// property names let each view re-check an item when Content.IsVisible,
			// MinimizeVisibility, IsOpen or IsDocked change, without a manual refresh.
			_sidePanels = new ObservableCollection<SiCSidePanelViewModel>();

			//##################################################
			// Visible Group Button collection view.
			//##################################################
			_visibleSidePanelsGroupButtonsView = new ListCollectionView(_sidePanels);
			// Filter part.
			SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelViewModel>(
			  _visibleSidePanelsGroupButtonsView,
			  (sidePanelVM) => sidePanelVM != null
			    && sidePanelVM.Content != null
			    && sidePanelVM.Content.IsVisible
			    && sidePanelVM.MinimizeVisibility.Equals(Visibility.Visible),
			  new string[] { nameof(SiCSidePanelViewModel.Content) + "." + nameof(SiCSidePanelContentViewModel.IsVisible),
			                 nameof(SiCSidePanelViewModel.MinimizeVisibility) },
			  new string[] { nameof(SiCSidePanelViewModel.SortIndex) }
			);
			//Sorting part is handled In the XAML !


			//##################################################
			// Open collection view.
			//##################################################
			_openSidePanelsView = new ListCollectionView(_sidePanels);

			// Filter part.
			SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelViewModel>(
			  _openSidePanelsView,
			  (sidePanelVM) => sidePanelVM != null
			    && sidePanelVM.IsOpen
			    && sidePanelVM.Content != null
			    && sidePanelVM.Content.IsVisible,
			  new string[] { nameof(SiCSidePanelViewModel.IsOpen),
			                 nameof(SiCSidePanelViewModel.Content) + "." + nameof(SiCSidePanelContentViewModel.IsVisible) },
			  new string[] { nameof(SiCSidePanelViewModel.SortIndex) }
			);
			//Sorting part is handled In the XAML !

			//##################################################
			// Docked collection view.
			//##################################################
			_dockedSidePanelsView = new ListCollectionView(_sidePanels);

			// Filter part.
			SiCSidePanelHelper.InitializeCollectionView<SiCSidePanelViewModel>(
			  _dockedSidePanelsView,
			  (sidePanelVM) => sidePanelVM != null
			    && sidePanelVM.IsOpen
				&& sidePanelVM.IsDocked
				&& sidePanelVM.Content != null
			    && sidePanelVM.Content.IsVisible,
			  new string[] { nameof(SiCSidePanelViewModel.IsOpen),
				nameof(SiCSidePanelViewModel.IsDocked),
				nameof(SiCSidePanelViewModel.Content) + "." + nameof(SiCSidePanelContentViewModel.IsVisible) },
			  new string[] { nameof(SiCSidePanelViewModel.SortIndex) }
			);
			//Sorting part is handled In the XAML !
		}

		/// <summary>
		/// Searches the whole hierarchy, nested sub-content included, and returns null when no
		/// content's GuiElementKey has this target.
		/// </summary>
		public SiCSidePanelContentViewModel GetSidePanelContent(SiCSelectionListKey selectionListKey)
		{
			SiESelectionTarget selectionTarget = selectionListKey.GetTarget();

			var contentVM = GetMatchingContentVM(selectionTarget);
			return contentVM;
		}
		/// <summary>
		/// Because searchSubContent is true, a match on nested sub-content returns the top-level
		/// panel that contains it, not the nested content.
		/// </summary>
		public SiCSidePanelViewModel GetSidePanelViewModel(SiCSelectionListKey selectionListKey)
		{
			SiESelectionTarget selectionTarget = selectionListKey.GetTarget();

			var sidePanelVM = GetMatchingSidePanelVM(selectionTarget, true);
			return sidePanelVM;
		}

		public SiCSidePanelContentViewModel CreateSidePanel(SiCSelectionListKey selectionListKey, SiCSelectionListKey parentSelectionListKey)
		{
			var selectionTarget = selectionListKey.GetTarget();

			SiCSidePanelContentViewModel contentVM;
			// The content type depends on the target and on settings. For example, eKeyboard gets
			// SiCStackedItemsSubContentBelowViewModel only under the ClassicLight style and
			// SiCStackedItemsViewModel otherwise. eResidualIndications with the collapsing-groups
			// setting off also gets SiCStackedItemsViewModel.
			if(selectionListKey.GetTarget() == SiESelectionTarget.eResidualIndications
			  && SiCConfigurationManager.Instance.Configuration.SidePanelConfiguration.UseCollapsingGroupsInIndications)
			{	// For now we know that only Indication Information can have sub-sub elements.
				contentVM =  new SiCIndicationsContentViewModel(selectionListKey);
			}
			// Do not use expander controls in the Keyboard view.
			else if(selectionListKey.GetTarget() == SiESelectionTarget.eKeyboard
			  && SiCThemeSettings.CurrentControlStyle == EControlStyle.ClassicLight)
			{
				contentVM = new SiCStackedItemsSubContentBelowViewModel(selectionListKey);
			}
			else if (selectionListKey.GetTarget() == SiESelectionTarget.eStaging)
			{
				contentVM = new SiCStagingContentViewModel(selectionListKey);
			}
			else
			{
				contentVM = new SiCStackedItemsViewModel(selectionListKey);
			}

			// A null or empty parent key makes a new top-level panel, and only such panels get the
			// IsOpenChanged handler that enforces admin exclusivity. With a parent key, the
			// content is attached only if the parent is found and is hierarchical; otherwise it is
			// returned without being attached anywhere.
			if(parentSelectionListKey == null
			  || parentSelectionListKey.IsEmpty())
			{
				var sidePanelVM = new SiCSidePanelViewModel(contentVM);
				_sidePanels.Add(sidePanelVM);

				sidePanelVM.IsOpenChanged += sidePanelVM_IsOpenChanged;
			}
			else
			{
				var parentSelectionTarget = parentSelectionListKey.GetTarget();

				var parentVM = GetMatchingContentVM(parentSelectionTarget) as SiIHierarchicalContentViewModel;
				if(parentVM != null)
				{
					// Assigning here replaces whatever sub-content the parent already held.
					parentVM.SubContent = contentVM;
				}
			}
			return contentVM;
		}
		public bool DeleteSidePanel(SiCSelectionListKey selectionListKey)
		{
			bool wasRemoved = false;

			var selectionTarget = selectionListKey.GetTarget();

			// The first lookup checks only the top-level panels' own SelectionTarget, without
			// walking sub-content.
			var sidePanelVM = GetMatchingSidePanelVM(selectionTarget);
			if(sidePanelVM != null)
			{
				var result = _sidePanels.Remove(sidePanelVM);
				// Cleanup runs and the handler is detached even when Remove reports false.
				sidePanelVM.Cleanup();

				sidePanelVM.IsOpenChanged -= sidePanelVM_IsOpenChanged;

				wasRemoved = result;
			}
			else
			{
				// For nested content, the parent of the match is found and its SubContent is
				// cleared. That parent must also be a SiCSidePanelContentViewModel, or the cast in
				// GetMatchingContentVM yields null and the method returns false.
				var parentVM = GetMatchingContentVM(selectionTarget, true) as SiIHierarchicalContentViewModel;
				if(parentVM != null)
				{
					parentVM.SubContent = null;
					wasRemoved = true;
				}
			}

			return wasRemoved;
		}
		/// <summary>
		/// The remembered list is cleared first, so two hides in a row lose the first set: the
		/// second call finds nothing open and leaves the list empty.
		/// </summary>
		public void HideSidePanels()
		{
			_sidePanelsToShow.Clear();

			for(int i = 0; i < _sidePanels.Count; i++)
			{
				var item = _sidePanels[i];

				if(item != null
				  && item.IsOpen)
				{
					item.IsOpen = false;
					_sidePanelsToShow.Add(item);
				}
			}
		}
		/// <summary>
		/// Only the remembered panels are reopened, and the list is cleared afterwards, so a second
		/// call reopens nothing.
		/// </summary>
		public void ShowHiddenSidePanels()
		{
			for(int i = 0; i < _sidePanelsToShow.Count; i++)
			{
				if(_sidePanelsToShow[i] != null)
				{
					_sidePanelsToShow[i].IsOpen = true;
				}
			}

			_sidePanelsToShow.Clear();
		}

		/// <summary>
		/// With searchSubContent the result is the panel containing a nested match. Without it, the
		/// first panel whose own SelectionTarget equals the target is returned.
		/// </summary>
		private SiCSidePanelViewModel GetMatchingSidePanelVM(SiESelectionTarget selectionTarget, bool searchSubContent = false)
		{
			SiCSidePanelViewModel sidePanelVM;
			if(searchSubContent)
			{
				if(!TryGetMatchingVMHierarchically(selectionTarget, out _, out _, out sidePanelVM))
				{
					sidePanelVM = null;
				}
			}
			else
			{
				sidePanelVM = _sidePanels.FirstOrDefault((sidePanel) => sidePanel.SelectionTarget == selectionTarget);
			}
			return sidePanelVM;
		}
		/// <summary>
		/// With returnParent, the result is the hierarchical content just above the match in the
		/// chain, not the match itself.
		/// </summary>
		private SiCSidePanelContentViewModel GetMatchingContentVM(SiESelectionTarget selectionTarget, bool returnParent = false)
		{
			if(TryGetMatchingVMHierarchically(selectionTarget, out var contentVM, out var parentVM, out var sidePanelVM))
			{
				if(returnParent)
				{
					return parentVM as SiCSidePanelContentViewModel;
				}

				return contentVM;
			}

			return null;
		}
		/// <summary>
		/// Visits the panels in list order and follows Content, then SubContent, for as long as
		/// each item is hierarchical; the first match wins. For example, if panel A has content X
		/// whose SubContent is Y, a search for Y's target checks X, records X as parent, matches Y,
		/// and returns A as the containing panel.
		/// </summary>
		private bool TryGetMatchingVMHierarchically(
		  SiESelectionTarget selectionTarget,
		  out SiCSidePanelContentViewModel matchingContentVM,
		  out SiIHierarchicalContentViewModel parentContentVM,
		  out SiCSidePanelViewModel containingSidePanelVM)
		{
			matchingContentVM = null;
			parentContentVM = null;
			containingSidePanelVM = null;

			foreach(var sidePanelVmVar in _sidePanels)
			{
				SiCSidePanelContentViewModel contentVM = sidePanelVmVar.Content;

				while(contentVM != null
				  && matchingContentVM == null)
				{
					if(contentVM.GuiElementKey.GetTarget() == selectionTarget)
					{
						matchingContentVM = contentVM;
						containingSidePanelVM = sidePanelVmVar;
						break;
					}

					var hierarchicalContentVM = contentVM as SiIHierarchicalContentViewModel;

					// A content that is not hierarchical has no SubContent, so this panel's chain
					// ends here.
					if(hierarchicalContentVM == null)
					{
						break;
					}

					parentContentVM = hierarchicalContentVM;
					contentVM = hierarchicalContentVM.SubContent;
				}

				if(matchingContentVM != null)
				{
					break;
				}
			}

			return matchingContentVM != null;
		}

		/// <summary>
		/// Passing onlyExclusive false makes eTarget_AdminSettings count here too. Opening any
		/// admin panel closes the exclusive ones and reports the toggle. On closing, only
		/// eTarget_WorkflowSettings is reported, with isSelected false.
		/// </summary>
		private void sidePanelVM_IsOpenChanged(object sender, EventArgs e)
		{
			var sidePanelVM = sender as SiCSidePanelViewModel;
			if(sidePanelVM != null
			  && IsAdminSidePanel(sidePanelVM.SelectionTarget, false))
			{
				if(sidePanelVM.IsOpen)
				{
					CloseAllExclusiveAdminSidePanelsExcept(sidePanelVM);
					SendAdminSidePanelToggled(sidePanelVM);
				}
				else
				{
					// Closing the workflow settings sidepanel is reported too
					if (sidePanelVM.SelectionTarget == SiESelectionTarget.eTarget_WorkflowSettings)
					{
						SendAdminSidePanelToggled(sidePanelVM);
					}
				}
			}
		}

		/// <summary>
		/// onlyExclusive decides whether eTarget_AdminSettings counts:
		/// IsAdminSidePanel(eTarget_AdminSettings, true) returns false and the same call with false
		/// returns true. Every other listed target is admin in both cases.
		/// </summary>
		public static bool IsAdminSidePanel(SiESelectionTarget selectionTargetInQuestion, bool onlyExclusive)
		{
			switch(selectionTargetInQuestion)
			{
				case SiESelectionTarget.eExtendedAdmin:
				case SiESelectionTarget.eLicDefMenu:
				case SiESelectionTarget.eInLabAdminVideosList:
				case SiESelectionTarget.eTarget_WorkflowSettings:
				case SiESelectionTarget.eTarget_SmileDesign:
					return true;
				// Non-exclusive admin sidepanel
				// -> can be opened and closed again without getting other admin sidepanels closed too
				case SiESelectionTarget.eTarget_AdminSettings:
					return !onlyExclusive;
				default:
					return false;
			}
		}

		private void CloseAllExclusiveAdminSidePanelsExcept(SiCSidePanelViewModel sidePanelToKeepOpen)
		{
			// The open exclusive admin panels are collected into a list first, so the panels are
			// closed over a fixed set. Because eTarget_AdminSettings is filtered out, opening an
			// exclusive panel leaves AdminSettings open, while opening AdminSettings closes every
			// exclusive one.
			var openSidePanels = _sidePanels
			  .Where((sidePanelVM) => sidePanelVM.IsOpen)
			  .Where((sidePanelVM) => IsAdminSidePanel(sidePanelVM.SelectionTarget, true))
			  .ToList();

			foreach(var openSidePanel in openSidePanels)
			{
				// Panels are compared by SelectionTarget, not by reference, so any panel sharing
				// the kept panel's target stays open.
				if(openSidePanel.SelectionTarget != sidePanelToKeepOpen.SelectionTarget)
				{
					openSidePanel.IsOpen = false;
				}
			}
		}
		private void SendAdminSidePanelToggled(SiCSidePanelViewModel openedAdminSidePanel)
		{
			// A target with no mapping keeps E_FUNCTION_NONE and sends no message.
			SiEToolAidFunction toolAidFunction = SiEToolAidFunction.E_FUNCTION_NONE;
			switch(openedAdminSidePanel.SelectionTarget)
			{
				case SiESelectionTarget.eExtendedAdmin:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_EXTENDED_ADMIN_OPENED;
					break;
				case SiESelectionTarget.eLicDefMenu:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_LICENSES_OPENED;
					break;
				case SiESelectionTarget.eInLabAdminVideosList:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_INLAB_VIDEO_OPENED;
					break;
				case SiESelectionTarget.eMedicalDevice_ImageSettings:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_IMAGENAE_OPENED;
					break;
				case SiESelectionTarget.eSWUServicesOverview:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_SWU_OPENED;
					break;
				case SiESelectionTarget.eTarget_SmileDesign:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_SMILEDESIGN_OPENED;
					break;
				case SiESelectionTarget.eTarget_WorkflowSettings:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_WORKFLOW_SETTING_OPENED;
					break;
				case SiESelectionTarget.eTarget_AdminSettings:
					toolAidFunction = SiEToolAidFunction.E_FUNCTION_ADMIN_SETTINGS_OPENED;
					break;
			}
			if(toolAidFunction != SiEToolAidFunction.E_FUNCTION_NONE)
			{
				// isSelected carries the panel's current IsOpen, so the same function value
				// reports both opening (true) and closing (false).
				SiCSelectionListManager.Instance.Send(new SiSMessageWFASelectionListData
				{
					selectionListKey = new SiCSelectionListKey(openedAdminSidePanel.SelectionTarget),
					m_ToolAidAdminItemInfo = new SiSToolAidAdminItemInfo
					{
						m_eToolAidFunction = toolAidFunction
					},
					isSelected = openedAdminSidePanel.IsOpen
				});
			}
		}
	}
}
