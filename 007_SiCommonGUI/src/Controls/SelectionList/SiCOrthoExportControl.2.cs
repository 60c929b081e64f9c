/*
 * A WPF tile-presenter control for ortho-export items that creates its own model and derives five
 * filtered collection views from that one Model.Items list. It turns portal single- and
 * double-click commands into selection-list messages sent through SiCSelectionListManager. It
 * keeps its own membership in the configuration layer manager and the context bar's cart or export
 * options in step with the model. The constructor sets this up in order: it creates the model,
 * subscribes to item and selection changes, builds the views, then binds the two routed commands
 * to their handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;

using SiCommonGUI.Controls.CrystalLayer;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.SidePanel;

using VelleVan.Consts;

using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.SelectionList;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
	/// <summary>
	/// OrthoExportControl
	/// </summary>
	internal class SiCOrthoExportControl : SiCTilePresenterControl
	{
		#region public dependencies properties
		/// <summary>
		/// DependencyProperty Model
		/// </summary>
		public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(SiCOrthoExportModel), typeof(SiCOrthoExportControl));

		/// <summary>
		/// Das Model
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Das Model")]
		public SiCOrthoExportModel Model
		{
			get
			{
				return (SiCOrthoExportModel)GetValue(ModelProperty);
			}
			set
			{
				SetValue(ModelProperty, value);
			}
		}
		#endregion public dependencies properties

		#region protected dependencies properties
		/// <summary>
		/// DependencyProperty FavoriteCollectionProperty
		/// </summary>
		public static readonly DependencyProperty FavoriteCollectionProperty = DependencyProperty.Register("FavoriteCollection", typeof(ListCollectionView), typeof(SiCOrthoExportControl));

		/// <summary>
		/// Die LastUsed-Items
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("Die LastUsed-Items")]
		public ListCollectionView FavoriteCollection
		{
			get
			{
				return (ListCollectionView)GetValue(FavoriteCollectionProperty);
			}
			set
			{
				SetValue(FavoriteCollectionProperty, value);
			}
		}

		/// <summary>
		/// DependencyProperty PortalCollectionProperty
		/// </summary>
		public static readonly DependencyProperty PortalCollectionProperty = DependencyProperty.Register("PortalCollection", typeof(ListCollectionView), typeof(SiCOrthoExportControl));

		/// <summary>
		/// EvvovikConnect-Portal Items
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("EvvovikConnect-Portal Items")]
		public ListCollectionView PortalCollection
		{
			get
			{
				return (ListCollectionView)GetValue(PortalCollectionProperty);
			}
			set
			{
				SetValue(PortalCollectionProperty, value);
			}
		}
		/// <summary>
		/// DependencyProperty AlignersCollectionProperty
		/// </summary>
		public static readonly DependencyProperty AlignersCollectionProperty = DependencyProperty.Register("AlignersCollection", typeof(ListCollectionView), typeof(SiCOrthoExportControl));

		/// <summary>
		/// EvvovikConnect-Portal Items
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("EvvovikConnect-Portal Items")]
		public ListCollectionView AlignersCollection
		{
			get
			{
				return (ListCollectionView)GetValue(AlignersCollectionProperty);
			}
			set
			{
				SetValue(AlignersCollectionProperty, value);
			}
		}
		/// <summary>
		/// DependencyProperty ManufacturersCollectionProperty
		/// </summary>
		public static readonly DependencyProperty ManufacturersCollectionProperty = DependencyProperty.Register("ManufacturersCollection", typeof(ListCollectionView), typeof(SiCOrthoExportControl));

		/// <summary>
		/// EvvovikConnect-Portal Items
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("EvvovikConnect-Portal Items")]
		public ListCollectionView ManufacturersCollection
		{
			get
			{
				return (ListCollectionView)GetValue(ManufacturersCollectionProperty);
			}
			set
			{
				SetValue(ManufacturersCollectionProperty, value);
			}
		}
		/// <summary>
		/// DependencyProperty FileExportCollectionProperty
		/// </summary>
		public static readonly DependencyProperty FileExportCollectionProperty = DependencyProperty.Register("FileExportCollection", typeof(ListCollectionView), typeof(SiCOrthoExportControl));

		/// <summary>
		/// EvvovikConnect-Portal Items
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Evvovik")]
		[System.ComponentModel.Description("EvvovikConnect-Portal Items")]
		public ListCollectionView FileExportCollection
		{
			get
			{
				return (ListCollectionView)GetValue(FileExportCollectionProperty);
			}
			set
			{
				SetValue(FileExportCollectionProperty, value);
			}
		}
		#endregion protected dependencies properties

		#region private data members
		/// <summary>
		/// Each control instance creates its own pair of routed commands, and a CommandBinding
		/// matches a command by reference. So the bindings added in the constructor react only to
		/// this instance's commands, as exposed through PortalSingleClickCommand and
		/// PortalDoubleClickCommand.
		/// </summary>
		private readonly RoutedUICommand _portalSingleClickCommand = new RoutedUICommand("PortalSingleClickCommand", "PortalSingleClickCommand", typeof(SiCOrthoExportControl));
		private readonly RoutedUICommand _portalDoubleClickCommand = new RoutedUICommand("PortalDoubleClickCommand", "PortalDoubleClickCommand", typeof(SiCOrthoExportControl));
		#endregion private data members

		#region public construction
		/// <summary>
		/// Constructor
		/// </summary>
		public SiCOrthoExportControl()
			: base()
		{
			// The model must be assigned first, because every statement after it in the
			// constructor reads Model.Items or Model.SelectedItems.
			Model = new SiCOrthoExportModel();
			
			// Handling collection changed
			Model.Items.CollectionChanged += OnModelCollectionChanged;
			// Selection changes drive which context bar option, export or add-to-cart, is
			// registered in OnSelectedItemsChanged.
			Model.SelectedItems.CollectionChanged += OnSelectedItemsChanged;

			// All five views wrap the same Model.Items, each given a predicate on the item and the
			// property name it reads. So one item can show in several views: a favorite portal
			// item appears in both FavoriteCollection and PortalCollection.
			FavoriteCollection = new ListCollectionView(Model.Items);
			SiCSidePanelHelper.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				FavoriteCollection, item => item.IsFavorite, new[] { "IsFavorite" });
			
			PortalCollection = new ListCollectionView(Model.Items);
			SiCSidePanelHelper.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				PortalCollection, item => item.ItemGroup == SiEOrthoExportItemGroup.Portal, new[] { "ItemGroup" });
			
			AlignersCollection = new ListCollectionView(Model.Items);
			SiCSidePanelHelper.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				AlignersCollection, item => item.ItemGroup == SiEOrthoExportItemGroup.Aligners, new[] { "ItemGroup" });
			
			ManufacturersCollection = new ListCollectionView(Model.Items);
			SiCSidePanelHelper.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				ManufacturersCollection, item => item.ItemGroup == SiEOrthoExportItemGroup.Manufacturers, new[] { "ItemGroup" });
			
			FileExportCollection = new ListCollectionView(Model.Items);
			SiCSidePanelHelper.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				FileExportCollection, item => item.ItemGroup == SiEOrthoExportItemGroup.FileExport, new[] { "ItemGroup" });
			
			// Bind events
			CommandBindings.Add(new CommandBinding(PortalSingleClickCommand, DoPortalSingleClickCommand));
			// Both handlers share GetClickedItem and OnPortalItemClicked. They differ only in the
			// click type sent and in whether the list box item gets selected.
			CommandBindings.Add(new CommandBinding(PortalDoubleClickCommand, DoPortalDoubleClickCommand));
		}
		#endregion public construction

		#region public properties and indexers
		/// <summary>
		/// Gets the PortalCommand
		/// </summary>
		public RoutedUICommand PortalSingleClickCommand
		{
			get
			{
				return _portalSingleClickCommand;
			}
		}
		/// <summary>
		/// Gets the PortalDoubleClickCommand
		/// </summary>
		public RoutedUICommand PortalDoubleClickCommand
		{
			get
			{
				return _portalDoubleClickCommand;
			}
		}
		#endregion public properties and indexers

		#region private handling of commands
		/// <summary>
		/// Handler for Portal single-click command
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="eventArgs">The event arguments</param>
		private void DoPortalSingleClickCommand(object sender, ExecutedRoutedEventArgs eventArgs)
		{
			// OriginalSource is the element that raised the command. It is selected only when that
			// element is itself a ListBoxItem, and this happens before any message is sent.
			var listBoxItem = eventArgs.OriginalSource as ListBoxItem;
			if (listBoxItem != null)
			{
				listBoxItem.IsSelected = true;
			}

			// The clicked portal item is reported, or else the first portal item in Model.Items;
			// with no portal item nothing is sent.
			SiCOrthoExportInfoViewModel clickedItem = GetClickedItem(eventArgs);
			if (clickedItem != null && clickedItem.ItemGroup == SiEOrthoExportItemGroup.Portal)
			{
				OnPortalItemClicked(clickedItem, SiESelectionClickType.SingleClick);
				return;
			}

			// This fallback runs when the command carried no item, or an item outside the Portal
			// group. For example, a click resolved to an Aligners item sends the first Portal item
			// in Items order. The foreach casts every element it reaches to
			// SiCOrthoExportInfoViewModel, so an element of another type throws
			// InvalidCastException before a portal item is found.
			foreach (SiCOrthoExportInfoViewModel viewModel in Model.Items)
			{
				if (viewModel.ItemGroup == SiEOrthoExportItemGroup.Portal)
				{
					OnPortalItemClicked(viewModel, SiESelectionClickType.SingleClick);
					break;
				}
			}
		}

		/// <summary>
		/// Handler for Portal double-click command
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="eventArgs">The event arguments</param>
		private void DoPortalDoubleClickCommand(object sender, ExecutedRoutedEventArgs eventArgs)
		{
			// Same portal item rule as the single click, but without touching the list box
			// selection.
			SiCOrthoExportInfoViewModel clickedItem = GetClickedItem(eventArgs);
			if (clickedItem != null && clickedItem.ItemGroup == SiEOrthoExportItemGroup.Portal)
			{
				OnPortalItemClicked(clickedItem, SiESelectionClickType.DoubleClick);
				return;
			}

			foreach (SiCOrthoExportInfoViewModel viewModel in Model.Items)
			{
				if (viewModel.ItemGroup == SiEOrthoExportItemGroup.Portal)
				{
					// Only the first Portal item in Items order is reported; the break stops the
					// loop, so later portal items are never sent.
					OnPortalItemClicked(viewModel, SiESelectionClickType.DoubleClick);
					break;
				}
			}
		}

		/// <summary>
		/// Returns the item the command was raised for, from the parameter or the source's data context.
		/// </summary>
		/// <param name="eventArgs">The event arguments</param>
		private static SiCOrthoExportInfoViewModel GetClickedItem(ExecutedRoutedEventArgs eventArgs)
		{
			// The command parameter wins over the data context. A CommandParameter bound to one
			// item is used even when the source element's DataContext holds another.
			if (eventArgs.Parameter is SiCOrthoExportInfoViewModel parameterItem)
			{
				return parameterItem;
			}
			// The result is null when the source is not a FrameworkElement or its DataContext is
			// not an ortho export item. Callers then fall back to scanning Model.Items.
			return (eventArgs.OriginalSource as FrameworkElement)?.DataContext as SiCOrthoExportInfoViewModel;
		}

		/// <summary>
		/// PortalClickHandler
		/// </summary>
		/// <param name="item">The IItem</param>
		/// <param name="clickType">The click type</param>
		public void OnPortalItemClicked(FenraNo.SelectionList.SiISelectionListItem item, SiESelectionClickType clickType)
		{
			// A null item sends nothing. This matters because the handlers call this method
			// directly with whatever they resolved.
			if (item == null)
			{
				return;
			}
			// The message starts with only the ortho-export target key and the click type. The
			// response builder fills in the item-specific fields through the ref parameter.
			var messageData = new SiSMessageWFASelectionListData
			{
				selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Selection_OrthoExport),
				selectionClickType = clickType
			};

			// The factory picks a builder for the item's type. Nothing is sent when no builder
			// exists or when BuildResponseMessage returns false.
			var responseBuilder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);
			if (responseBuilder != null && responseBuilder.BuildResponseMessage(item, ref messageData))
			{
				SiCSelectionListManager.Instance.Send(messageData);
			}
		}
		#endregion private handling of commands

		#region private implementation of event handling
		/// <summary>
		/// Callback for change of Model's ItemSource
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="eventArgs">The event arguments</param>
		private void OnModelCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
		{
			// default(int) is 0, so this asks whether the model is visible and holds at least one
			// item. The Contains check keeps the control from being added to the configuration
			// layer twice when items keep changing.
			if (Model.IsVisible && Model.Items.Count > default(int))
			{
				if (!SiCConfigurationLayerManager.Instance.Items.Contains(this))
				{
					SiCConfigurationLayerManager.Instance.Items.Add(this);
				}
			}
			else
			{
				// A hidden or empty list leaves the configuration layer. Both context bar options
				// are unregistered even if neither was registered, so no stale cart or export
				// button remains.
				if (SiCConfigurationLayerManager.Instance.Items.Contains(this))
				{
					SiCConfigurationLayerManager.Instance.Items.Remove(this);
				}
				SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Portal_OrthoExport_AddToCart);
				SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Portal_OrthoExport_Export);
			}
		}

		/// <summary>
		/// Callback for change of the Model's selected items
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="eventArgs">The event arguments</param>
		private void OnSelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
		{
			// Only visible selected items count. A selection made up entirely of hidden items is
			// treated like an empty one and removes both buttons.
			var count = Model.SelectedItems.Count(It => It.IsVisible);
			if (count == 0)
			{
				// if nothing selected, no buttons
				SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Portal_OrthoExport_AddToCart);
				SiCContextBarManager.Instance.UnregisterOption(SiEMenuItemFunction.Portal_OrthoExport_Export);
				return;
			}

			// Only the first visible selected ortho export item decides the button. For example,
			// with a Manufacturers item first and a Portal item second, only the export option is
			// registered.
			var item = Model.SelectedItems.FirstOrDefault(It => It is SiCOrthoExportInfoViewModel && It.IsVisible) as SiCOrthoExportInfoViewModel;
			if (item != null)
			{
				// file export and manufacturers get the export button, all others the add-to-cart button
				if (item.ItemGroup == SiEOrthoExportItemGroup.FileExport ||
					item.ItemGroup == SiEOrthoExportItemGroup.Manufacturers)
				{
					// A new relay command is created on every qualifying selection change. It is
					// registered under the export function key, and its action is Export.
					SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.Portal_OrthoExport_Export, new SiCRelayCommand(Export));
				}
				else
				{
					// Every item group other than FileExport and Manufacturers, including Portal,
					// Aligners and any other value, gets the add-to-cart option.
					SiCContextBarManager.Instance.RegisterOption(SiEMenuItemFunction.Portal_OrthoExport_AddToCart, new SiCRelayCommand(AddToCart));
				}
			}
		}

		/// <summary>
		/// AddToCart
		/// </summary>
		/// <param name="obj">The command parameter (unused)</param>
		private void AddToCart(object obj)
		{
			// The cart message carries only the target key and the AddToCart function. No selected
			// item data is attached here.
			var info = new SiSMessageWFASelectionListData();
			info.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Selection_OrthoExport);
			info.m_OrthoExportInfo = new SiSOrthoExportInfo { m_eItemFunction = SiEOrthoExportItemFunction.AddToCart };

			SiCSelectionListManager.Instance.Send(info);
		}

		/// <summary>
		/// Export mirrors AddToCart and differs only in sending SiEOrthoExportItemFunction.Export.
		/// It is reached through the context bar option registered for FileExport and Manufacturers
		/// selections.
		/// </summary>
		private void Export(object obj)
		{
			var info = new SiSMessageWFASelectionListData();
			info.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Selection_OrthoExport);
			info.m_OrthoExportInfo = new SiSOrthoExportInfo { m_eItemFunction = SiEOrthoExportItemFunction.Export };

			// The message goes through the same selection-list manager singleton as the portal
			// click messages, under the ortho-export selection key.
			SiCSelectionListManager.Instance.Send(info);
		}
		#endregion private implementation of event handling
	}
}
