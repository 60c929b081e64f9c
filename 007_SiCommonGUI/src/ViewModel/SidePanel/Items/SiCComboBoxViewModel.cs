using System;
using System.Collections.Specialized;
using System.Linq;

using VelleVan.Consts;

using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// Repräsentiert eine Darstellungseinheit in der <see cref="SidePanelForegroundView"/> in Form eines <see cref="FenraNo.SiCControlComboBox"/>.
	/// </summary>
	public class SiCComboBoxViewModel : SiCClickableItemViewModel
	{
		private SiIItemsProvider _itemsProvider;
		private bool _showHeader = false;
		private bool _isEditable = false;
		private object _toolTip;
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
			get
            {
                // True for one selection target given only as a raw number and for unsolicited
                // messages; all other targets get no vertical margin.
                if (((int)this.Adapter.SelectionListKey.GetTarget() == 0x9d) ||
                     this.Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.UnsolicitedMessages)
                {
                    return true;
                }
                return false;
            }
				
		}
        /// <inheritdoc/>
        public override int ItemCount
		{
			get { return _itemsProvider?.ItemsView?.OfType<SiCSidePanelItemViewModel>().Count() ?? 0; }
		}

        /// <inheritdoc/>
        public override SiCSidePanelItemViewModel GroupSelectionItem
        {
            get { return _itemsProvider.SelectedItem as SiCSidePanelItemViewModel; }
        }


		/// <summary>
		/// Kann ausgewähltes Element gleichzeitig aus der Liste ausgewählt werden.
		/// </summary>
		public bool IsReselectionSupported
		{
			get
			{
				// Reselection only applies to tool aid box lists; without an adapter it is always
				// false.
				return Adapter != null && Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.ToolAidBoxItems;
			}
		}

		/// <summary>
		/// Gibt an ob es sich um die große Combobox am unteren Ende des SidePonals handelt z.B. Geräteauswahl
		/// </summary>
		public bool IsLarge
		{
			get
			{
				// Only the first side panel item decides: if it carries a device info adapter, the
				// whole combo box is treated as large.
				if (_itemsProvider != null && !_itemsProvider.ItemsView.IsEmpty)
				{
					var item = _itemsProvider.ItemsView.OfType<SiCSidePanelItemViewModel>().FirstOrDefault();
					if (item != null)
						return (item.Adapter is SiCDeviceInfoAdapterViewModel);
				}
				return false;
			}
		}

		public bool ShowHeader
		{
			get { return _showHeader; }
			// HeightCategory is derived from ShowHeader, so its change must be announced here or
			// bound layouts keep the old height.
			set
			{
				SetField(ref _showHeader, value);
				OnPropertyChanged("HeightCategory");
			}
		}

		/// <summary>
		/// An editable combo box also takes typed text.
		/// </summary>
		public bool IsEditable
		{
			get { return _isEditable; }
			set { SetField(ref _isEditable, value); }
		}

		/// <summary>
		/// The tooltip the adapter hands over, text or image.
		/// </summary>
		public object ToolTip
		{
			get { return _toolTip; }
			set { SetField(ref _toolTip, value); }
		}

		public override SiEHeightCategory HeightCategory
		{
			get => ShowHeader ? SiEHeightCategory.Large : SiEHeightCategory.Medium;
		}

		/// <summary>
		/// Konstruktor, der die ViewModel-Instanz zu einem übergebenen <see cref="SiIListItemInfoAdapterViewModel"/> instantiiert.
		/// </summary>
		/// <param name="adapter"><see cref="SiIListItemInfoAdapterViewModel"/>, dessen Daten verwendet werden sollen.</param>
		/// <param name="itemsProvider">Objekt, über das die Items <see cref="VelleVan.Consts.SiSListItemInfo"/> bezogen werden können.</param>
		public SiCComboBoxViewModel(SiIListItemInfoAdapterViewModel adapter, SiIItemsProvider itemsProvider) : base(adapter) 
		{
			if (itemsProvider == null)
				throw new ArgumentNullException("itemsProvider");

			_itemsProvider = itemsProvider;
			// The subscription keeps this view model alive as long as the provider's view lives;
			// Cleanup must run to remove it.
			_itemsProvider.ItemsView.CollectionChanged += HandleItemsChanged;
		}

		private void HandleItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// IsLarge depends on the first item, which can change with any collection change.
			OnPropertyChanged("IsLarge");
		}

		/// <inheritdoc />
		public override void Cleanup()
		{
			base.Cleanup();
			// Detach after base cleanup so the handler cannot fire on a cleaned up instance.
			_itemsProvider.ItemsView.CollectionChanged -= HandleItemsChanged;
		}

		/// <summary>
		/// Sends the entry's response as a click, e.g. after a choice in the combo box.
		/// </summary>
		public void SendResponse()
		{
			SendResponse(true, null);
		}
    }
}
