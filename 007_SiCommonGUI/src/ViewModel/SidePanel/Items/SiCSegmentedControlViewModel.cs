using System;
using System.Linq;

using VelleVan.Consts;

using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// Repräsentiert eine Darstellungseinheit in der <see cref="SidePanelForegroundView"/> in Form eines <see cref="FenraNo.SiCSegmentedControl"/>.
	/// </summary>
	public class SiCSegmentedControlViewModel : SiCSidePanelItemViewModel
	{
		/// <summary>
		/// Set once in the constructor and never replaced, so it is never null after construction.
		/// </summary>
		private SiIItemsProvider _itemsProvider;

		/// <summary>
		/// Datenprovider
		/// </summary>
		public SiIItemsProvider Provider
		{
			get { return _itemsProvider; }
		}

		/// <inheritdoc />
		public override bool NeedsVerticalMargin
		{
			get { return true; }
		}

		/// <inheritdoc/>
		public override SiCSidePanelItemViewModel GroupSelectionItem
		{
			// Returns null when the provider's selected item is not a side panel item view model,
			// or when nothing is selected.
			get { return _itemsProvider.SelectedItem as SiCSidePanelItemViewModel; }
		}

		/// <inheritdoc/>
		public override int ItemCount
		{
			// Counts only side panel item view models; other objects in the view are ignored, and
			// a missing provider or view yields 0.
			get { return _itemsProvider?.ItemsView?.OfType<SiCSidePanelItemViewModel>().Count() ?? 0; }
		}

		/// <summary>
		/// True as soon as one item's adapter identifier matches one of three tool aid functions by
		/// name; the comparison is by string, so identifiers of any type match as long as their
		/// text agrees.
		/// </summary>
		public bool HasItemsAsIcons
		{
			get
			{
				// Casts every element of the view, so a non side panel item in the view would
				// throw here, unlike ItemCount, which filters with OfType.
				foreach (SiCSidePanelItemViewModel item in Provider.ItemsView)
				{
					if (item.Adapter != null)
					{
						var key = item.Adapter.Identifier;
						if (key != null)
						{
							if (SiEToolAidFunction.IconScan.ToString().Equals(key.ToString()) ||
								((SiEToolAidFunction)0x1F).ToString().Equals(key.ToString()) ||
								SiEToolAidFunction.IconMPRP.ToString().Equals(key.ToString()))
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Konstruktor, der die ViewModel-Instanz zu einem übergebenen <see cref="SiIListItemInfoAdapterViewModel"/> instantiiert.
		/// </summary>
		/// <param name="adapter"><see cref="SiIListItemInfoAdapterViewModel"/>, dessen Daten verwendet werden sollen.</param>
		/// <param name="itemsProvider">Objekt, über das die Items <see cref="VelleVan.Consts.SiSListItemInfo"/> bezogen werden können.</param>
		public SiCSegmentedControlViewModel(SiIListItemInfoAdapterViewModel adapter, SiIItemsProvider itemsProvider) : base(adapter) 
		{
			if (itemsProvider == null)
				throw new ArgumentNullException("itemsProvider");

			_itemsProvider = itemsProvider;
		}

		/// <summary>
		/// Recomputed after each list update because HasItemsAsIcons is derived and raises no
		/// change notice of its own.
		/// </summary>
		public override void ListUpdateCompleted()
		{
			base.ListUpdateCompleted();
			OnPropertyChanged("HasItemsAsIcons");
		}
	}
}
