using System;
using System.Linq;

using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// A side panel item that shows the items of its provider as a list.
	/// </summary>
	public class SiCListViewModel : SiCSidePanelItemViewModel
	{
		private readonly SiIItemsProvider _itemsProvider;

		public SiCListViewModel(SiIListItemInfoAdapterViewModel adapter, SiIItemsProvider itemsProvider) : base(adapter)
		{
			if (itemsProvider == null)
				throw new ArgumentNullException("itemsProvider");

			_itemsProvider = itemsProvider;
		}

		/// <summary>
		/// The provider of the list items.
		/// </summary>
		public SiIItemsProvider Provider
		{
			get { return _itemsProvider; }
		}

		/// <inheritdoc/>
		public override SiCSidePanelItemViewModel GroupSelectionItem
		{
			get { return _itemsProvider.SelectedItem as SiCSidePanelItemViewModel; }
		}

		/// <inheritdoc/>
		public override int ItemCount
		{
			get { return _itemsProvider.ItemsView?.OfType<SiCSidePanelItemViewModel>().Count() ?? 0; }
		}
	}
}
