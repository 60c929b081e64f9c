/*
 * Presents ortho export items as one model shown through five filtered views over the same
 * Model.Items: favourites, and one view each for the Portal, Aligner, Manufacturer and FileExport
 * groups. Portal single-click and double-click commands become selection-list messages, built by a
 * response builder for the clicked Portal item or the first one. While the model is visible and
 * has items, the control stays registered with the configuration layer manager; otherwise it
 * leaves it and removes both context-bar options. The first visible selected item decides whether
 * an export or an add-to-cart option is offered, and each option sends a message naming its
 * function.
 */
using SiCommonGUI.ViewModel.Data;
using SiCommonGUI.ViewModel.SidePanel;
using VelleVan.Consts;
using FenraNo.SelectionList;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList
{
	internal class SiCOrthoExportControl : SiCTilePresenterControl
	{
		#region DependencyProperties

		/// <summary>
		/// Defaults to null, and the constructor assigns a fresh model. The collection views and
		/// change handlers are wired to that constructor model only, so assigning Model later
		/// leaves them attached to the old one.
		/// </summary>
		public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
			name: "Model",
			propertyType: typeof(SiCOrthoExportModel),
			ownerType: typeof(SiCOrthoExportControl),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Das Model")]
		public SiCOrthoExportModel Model
		{
			get { return (SiCOrthoExportModel)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// Like the other four views, this stays null until the constructor builds it over
		/// Model.Items.
		/// </summary>
		public static readonly DependencyProperty FavoriteCollectionProperty = DependencyProperty.Register(
			name: "FavoriteCollection",
			propertyType: typeof(ListCollectionView),
			ownerType: typeof(SiCOrthoExportControl),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("Die LastUsed-Items")]
		public ListCollectionView FavoriteCollection
		{
			get { return (ListCollectionView)GetValue(FavoriteCollectionProperty); }
			set { SetValue(FavoriteCollectionProperty, value); }
		}


		public static readonly DependencyProperty PortalCollectionProperty = DependencyProperty.Register(
			name: "PortalCollection",
			propertyType: typeof(ListCollectionView),
			ownerType: typeof(SiCOrthoExportControl),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("EvvovikConnect-Portal Items")]
		public ListCollectionView PortalCollection
		{
			get { return (ListCollectionView)GetValue(PortalCollectionProperty); }
			set { SetValue(PortalCollectionProperty, value); }
		}

		public static readonly DependencyProperty AlignersCollectionProperty = DependencyProperty.Register(
			name: "AlignersCollection",
			propertyType: typeof(ListCollectionView),
			ownerType: typeof(SiCOrthoExportControl),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("EvvovikConnect-Portal Items")]
		public ListCollectionView AlignersCollection
		{
			get { return (ListCollectionView)GetValue(AlignersCollectionProperty); }
			set { SetValue(AlignersCollectionProperty, value); }
		}

		public static readonly DependencyProperty ManufacturersCollectionProperty = DependencyProperty.Register(
			name: "ManufacturersCollection",
			propertyType: typeof(ListCollectionView),
			ownerType: typeof(SiCOrthoExportControl),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("EvvovikConnect-Portal Items")]
		public ListCollectionView ManufacturersCollection
		{
			get { return (ListCollectionView)GetValue(ManufacturersCollectionProperty); }
			set { SetValue(ManufacturersCollectionProperty, value); }
		}

		public static readonly DependencyProperty FileExportCollectionProperty = DependencyProperty.Register(
			name: "FileExportCollection",
			propertyType: typeof(ListCollectionView),
			ownerType: typeof(SiCOrthoExportControl),
			typeMetadata: new FrameworkPropertyMetadata(defaultValue: null));

		[Browsable(true)]
		[Category("Evvovik")]
		[Description("EvvovikConnect-Portal Items")]
		public ListCollectionView FileExportCollection
		{
			get { return (ListCollectionView)GetValue(FileExportCollectionProperty); }
			set { SetValue(FileExportCollectionProperty, value); }
		}


		#endregion


		/// <summary>
		/// The commands are created per control instance. They reach their handlers through the
		/// CommandBindings added in the constructor, so they are handled when raised on this
		/// control or on an element inside it.
		/// </summary>
		private readonly System.Windows.Input.RoutedUICommand _portalSingleClickCommand = new System.Windows.Input.RoutedUICommand(text: "PortalSingleClickCommand", name: "PortalSingleClickCommand", typeof(SiCOrthoExportControl));
		private readonly System.Windows.Input.RoutedUICommand _portalDoubleClickCommand = new System.Windows.Input.RoutedUICommand(text: "PortalDoubleClickCommand", name: "PortalDoubleClickCommand", typeof(SiCOrthoExportControl));

		public SiCOrthoExportControl()
		{
			// The model must exist before the handlers and views below are attached to its
			// collections.
			Model = new SiCOrthoExportModel();
			Model.Items.CollectionChanged += OnModelCollectionChanged;
			Model.SelectedItems.CollectionChanged += OnSelectedItemsChanged;

			// All five views share Model.Items as their source and differ only in filter and sort
			// property. Only items with IsFavorite set pass this one.
			FavoriteCollection = new ListCollectionView(list: Model.Items);
			FavoriteCollection.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
					filter: (item) => item.IsFavorite,
					sortPropertyNames: new[] { nameof(SiCOrthoExportInfoViewModel.IsFavorite) },
					filterPropertyNames: null
					);

			PortalCollection = new ListCollectionView(list: Model.Items);
			// Each group view keeps only the items of its own ItemGroup.
			PortalCollection.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				filter: (item) => item.ItemGroup == SiEOrthoExportItemGroup.Portal,
				sortPropertyNames: new[] { nameof(SiCOrthoExportInfoViewModel.ItemGroup) },
				filterPropertyNames: null
				);

			AlignersCollection = new ListCollectionView(list: Model.Items);
			AlignersCollection.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				filter: (item) => item.ItemGroup == SiEOrthoExportItemGroup.Aligner,
				sortPropertyNames: new[] { nameof(SiCOrthoExportInfoViewModel.ItemGroup) },
				filterPropertyNames: null
				);

			ManufacturersCollection = new ListCollectionView(list: Model.Items);
			ManufacturersCollection.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				filter: (item) => item.ItemGroup == SiEOrthoExportItemGroup.Manufacturer,
				sortPropertyNames: new[] { nameof(SiCOrthoExportInfoViewModel.ItemGroup) },
				filterPropertyNames: null
				);

			FileExportCollection = new ListCollectionView(list: Model.Items);
			FileExportCollection.InitializeCollectionView<SiCOrthoExportInfoViewModel>(
				filter: (item) => item.ItemGroup == SiEOrthoExportItemGroup.FileExport,
				sortPropertyNames: new[] { nameof(SiCOrthoExportInfoViewModel.ItemGroup) },
				filterPropertyNames: null
				);

			CommandBindings.Add(new System.Windows.Input.CommandBinding(command: PortalSingleClickCommand, executed: DoPortalSingleClickCommand));
			CommandBindings.Add(new System.Windows.Input.CommandBinding(command: PortalDoubleClickCommand, executed: DoPortalDoubleClickCommand));
		}

		public System.Windows.Input.RoutedUICommand PortalSingleClickCommand
		{
			get { return _portalSingleClickCommand; }
		}

		public System.Windows.Input.RoutedUICommand PortalDoubleClickCommand
		{
			get { return _portalDoubleClickCommand; }
		}

		/// <summary>
		/// Selects the source list box item if there is one. The message then carries the clicked
		/// Portal-group item, or else the first Portal-group item in Model.Items; if no such item
		/// exists, nothing is sent.
		/// </summary>
		private void DoPortalSingleClickCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			if (e.OriginalSource is System.Windows.Controls.ListBoxItem lbitem)
			{
				// A command raised from any other kind of source selects nothing before the
				// message is built.
				lbitem.IsSelected = true;
			}

			SiCOrthoExportInfoViewModel clicked = GetClickedItem(e);
			if (clicked != null && clicked.ItemGroup == SiEOrthoExportItemGroup.Portal)
			{
				OnPortalItemClicked(item: clicked as SiISelectionListItem, SiESelectionClickType.SingleClick);
				return;
			}

			foreach (SiCOrthoExportInfoViewModel item in Model.Items)
			{
				if (item.ItemGroup == SiEOrthoExportItemGroup.Portal)
				{
					var it = item as SiISelectionListItem;
					OnPortalItemClicked(item: it, SiESelectionClickType.SingleClick);
					return;
				}
			}
		}

		/// <summary>
		/// Uses the same fallback as the single click, but it does not select the source list box
		/// item, and the message carries DoubleClick.
		/// </summary>
		private void DoPortalDoubleClickCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			SiCOrthoExportInfoViewModel clicked = GetClickedItem(e);
			if (clicked != null && clicked.ItemGroup == SiEOrthoExportItemGroup.Portal)
			{
				OnPortalItemClicked(item: clicked as SiISelectionListItem, SiESelectionClickType.DoubleClick);
				return;
			}

			foreach (SiCOrthoExportInfoViewModel item in Model.Items)
			{
				if (item.ItemGroup == SiEOrthoExportItemGroup.Portal)
				{
					var it = item as SiISelectionListItem;
					OnPortalItemClicked(item: it, SiESelectionClickType.DoubleClick);
					return;
				}
			}
		}

		/// <summary>
		/// Returns the item the command was raised for, from the parameter or the source's data context.
		/// </summary>
		private static SiCOrthoExportInfoViewModel GetClickedItem(System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// The command parameter takes precedence over the data context. The result is null
			// when neither is an SiCOrthoExportInfoViewModel.
			if (e.Parameter is SiCOrthoExportInfoViewModel parameterItem)
				return parameterItem;
			return (e.OriginalSource as FrameworkElement)?.DataContext as SiCOrthoExportInfoViewModel;
		}

		/// <summary>
		/// Does nothing for a null item. The message starts with the OrthoExport key and the click
		/// type, and the factory's builder fills in the item data through the ref parameter. The
		/// message is sent only when a builder exists and BuildResponseMessage returns true;
		/// otherwise it is silently dropped.
		/// </summary>
		public void OnPortalItemClicked(SiISelectionListItem item, SiESelectionClickType clickType)
		{
			if (item == null)
				return;

			var message = new SiSMessageWFASelectionListData
			{
				selectionListKey = new SiCSelectionListKey(target: SiESelectionTarget.OrthoExport),
				selectionClickType = clickType
			};

			SiIItemViewModelResponseBuilder builder = SiCItemViewModelResponseFactory.CreateResponseBuilder(item);
			if (builder != null && builder.BuildResponseMessage(item, ref message))
				SiCSelectionListManager.Instance.Send(message: message);
		}

		/// <summary>
		/// This is re-evaluated only when Model.Items changes, not when Model.IsVisible changes on
		/// its own. The Contains checks keep the control in the layer manager's list at most once,
		/// and skip the removal when it is absent.
		/// </summary>
		private void OnModelCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (Model.IsVisible && Model.Items.Count > 0)
			{
				if (!SiCommonGUI.Controls.CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Contains(item: this))
					SiCommonGUI.Controls.CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Add(item: this);
			}
			else
			{
				if (SiCommonGUI.Controls.CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Contains(item: this))
					SiCommonGUI.Controls.CrystalLayer.SiCConfigurationLayerManager.Instance.Items.Remove(item: this);

				// A hidden or empty model offers neither context-bar option.
				Managers.SiCContextBarManager.Instance.UnregisterOption(optionKey: SiEMenuItemFunction.OrthoExportItemAddToCart);
				Managers.SiCContextBarManager.Instance.UnregisterOption(optionKey: SiEMenuItemFunction.OrthoExportItemExportFile);
			}
		}

		/// <summary>
		/// With no visible selected item, both options are removed. Otherwise the first visible
		/// selected item picks the option: FileExport or Manufacturer registers export, and any
		/// other group registers add to cart. For example, selected items consisting of a hidden
		/// Portal item and a visible Aligner item give a visible count of 1; the Aligner item is
		/// first among visible ones, so add to cart is registered.
		/// </summary>
		private void OnSelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (Model.SelectedItems.Count(It => It.IsVisible) == 0)
			{
				Managers.SiCContextBarManager.Instance.UnregisterOption(optionKey: SiEMenuItemFunction.OrthoExportItemAddToCart);
				Managers.SiCContextBarManager.Instance.UnregisterOption(optionKey: SiEMenuItemFunction.OrthoExportItemExportFile);
				return;
			}

			// If no visible selected item is an SiCOrthoExportInfoViewModel, no option is
			// registered.
			if (Model.SelectedItems.FirstOrDefault(
				It => It is SiCOrthoExportInfoViewModel && It.IsVisible) is SiCOrthoExportInfoViewModel item)
			{
				if (item.ItemGroup == SiEOrthoExportItemGroup.FileExport || item.ItemGroup == SiEOrthoExportItemGroup.Manufacturer)
				{
					// Each registration gets a new relay command bound to the Export or AddToCart
					// method below.
					Managers.SiCContextBarManager.Instance.RegisterOption(optionKey: SiEMenuItemFunction.OrthoExportItemExportFile, command: new FenraNo.Commands.SiCRelayCommand(execute: Export));
				}
				else
				{
					Managers.SiCContextBarManager.Instance.RegisterOption(optionKey: SiEMenuItemFunction.OrthoExportItemAddToCart, command: new FenraNo.Commands.SiCRelayCommand(execute: AddToCart));
				}
			}
		}

		/// <summary>
		/// Sends only the OrthoExport key and the AddToCart function, with no item data; the
		/// command parameter is unused.
		/// </summary>
		private void AddToCart(object obj)
		{
			SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData()
			{
				selectionListKey = new SiCSelectionListKey(target: SiESelectionTarget.OrthoExport),
				m_OrthoExportInfo = new SiSOrthoExportInfo()
				{
					m_eItemFunction = SiEOrthoExportItemFunction.AddToCart
				}
			};
			SiCSelectionListManager.Instance.Send(message: message);
		}

		/// <summary>
		/// Sends the same message as AddToCart, but with the Export function.
		/// </summary>
		private void Export(object obj)
		{
			SiSMessageWFASelectionListData message = new SiSMessageWFASelectionListData()
			{
				selectionListKey = new SiCSelectionListKey(target: SiESelectionTarget.OrthoExport),
				m_OrthoExportInfo = new SiSOrthoExportInfo()
				{
					m_eItemFunction = SiEOrthoExportItemFunction.Export
				}
			};
			SiCSelectionListManager.Instance.Send(message: message);
		}
	}
}
