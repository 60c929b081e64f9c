using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

using VelleVan.Consts;

using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	/// <summary>
	/// Repräsentiert eine Darstellungseinheit in der <see cref="CaseDetailsView"/> in Form 
	/// von Informationen, die für die Wiederherstellung von Properties relevant sind.
	/// </summary>
	public class SiCCaseDetailsRestorationPropertyViewModel<TItemInfo, TAdapter> : SiCViewModelBase
		where TItemInfo : SiSListItemInfoBase
		where TAdapter : class, SiIListItemInfoAdapterViewModel
	{
		private bool _isVisible;
		private bool _isChanged;

		/// <summary>
		/// Builds adapters for current and available items; defaults to the generic adapter lookup,
		/// which yields null when the adapter is not a TAdapter.
		/// </summary>
		private Func<TItemInfo, TAdapter> _adapterConstructor;

		private TAdapter _currentItem;
		private TAdapter _selectedItem;
		private ObservableCollection<TAdapter> _availableItems;
		private ListCollectionView _availableItemsView;

		/// <summary>
		/// Adapter für die ToothModel die im Panrama gesetzt ist
		/// </summary>
		public TAdapter CurrentItem
		{
			get { return _currentItem; }
			private set
			{
				SetField(ref _currentItem, value);
			}
		}

		/// <summary>
		/// Adapter für die vom Benutzer gewaehlte ToothModel
		/// </summary>
		public TAdapter SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				// Raised even when the value is unchanged, since the event call does not depend on
				// SetField's result.
				SetField(ref _selectedItem, value);
				OnSelectedItemChanged();
			}
		}

		/// <summary>
		/// Adapter für die vom zur Auswahl stehenden ToothModels
		/// </summary>
		public ICollectionView AvailableItemsView
		{
			get { return _availableItemsView; }
		}

		/// <summary>
		/// Besagt, ob die Information gültig und damit relevant für die Darstellung ist.
		/// </summary>
		public bool IsVisible
		{
			get { return _isVisible; }
			private set
			{
				SetField(ref _isVisible, value);
			}
		}

		/// <summary>
		/// Property hat Änderungen
		/// </summary>
		public bool HasChanges
		{
			// A change exists only when the user picked something that differs from the current
			// item by identifier; with no current item any selection counts as a change.
			get { return SelectedItem != null && (CurrentItem == null || !Equals(CurrentItem.Identifier, SelectedItem.Identifier)); }
		}

		/// <summary>
		/// Gibt an, ob der Wert verändert bzw freigeschaltet wurde.
		/// </summary>
		public bool IsChanged
		{
			get { return _isChanged; }
			private set
			{
				SetField(ref _isChanged, value);
			}
		}

		/// <summary>
		/// Konstruktor für ein neues <see cref="SiCCaseDetailsRestorationPropertyViewModel"/> Objekt.
		/// </summary>
		/// <param name="adapterConstructor">Delegat zum Erstellen eines <see cref="SiIListItemInfoAdapterViewModel"/> für die vom Control verwendeten Items.</param>
		public SiCCaseDetailsRestorationPropertyViewModel(Func<TItemInfo, TAdapter> adapterConstructor = null,
										   Func<TAdapter, bool> filter = null,
										   IEnumerable<String> liveFilteringProperties = null,
										   IEnumerable<String> liveSortingProperties = null,
										   IEnumerable<GroupDescription> groupDescriptions = null)
		{
			if (adapterConstructor == null)
				adapterConstructor = itemInfo => SiCListItemInfoAdapterViewModel.GetAdapterFor(itemInfo) as TAdapter;

			_adapterConstructor = adapterConstructor;

			_availableItems = new ObservableCollection<TAdapter>();
			// Removed adapters are cleaned up by this handler, so items must not be removed from
			// the collection while still in use elsewhere.
			_availableItems.CollectionChanged += _availableItems_CollectionChanged;
			_availableItemsView = new ListCollectionView(_availableItems);

			if (filter == null)
				filter = adapter => adapter.IsVisible;

			if (liveFilteringProperties == null)
				liveFilteringProperties = new[] { "IsVisible" };

			if (liveSortingProperties == null)
				liveSortingProperties = new[] { "SortIndex" };

			// Live filtering on IsVisible and live sorting on SortIndex keep the view current when
			// adapter properties change without collection changes.
			SiCSidePanelHelper.InitializeCollectionView<TAdapter>(_availableItemsView, filter, liveFilteringProperties, liveSortingProperties);
			// Grouping is only applied when the view supports it; otherwise group descriptions are
			// silently ignored.
			if (groupDescriptions != null && _availableItemsView.CanGroup)
			{
				foreach (var description in groupDescriptions)
				{
					_availableItemsView.GroupDescriptions.Add(description);
				}
			}
		}

		public event EventHandler SelectedItemChanged;
		protected virtual void OnSelectedItemChanged()
		{
			var handler = SelectedItemChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary> Aktualisiert das zentrale Element, die verfügbaren Elemente und den Status. </summary>
		/// <param name="currentItemInfo">Objekt <see cref="VelleVan.Consts.SiSListItemInfo"/>, mit dem das zentrale Element vorbelegt werden soll.</param>
		/// <param name="availableItemInfos">Liste von Objekten <see cref="VelleVan.Consts.SiSListItemInfo"/>, mit denen die verfügabren Elemente vorbelegt werden sollen.</param>
		/// <param name="isVisible">Ist die Information gültig und damit relevant für die Darstellung?</param>
		/// <param name="isChanged">Wert wurde verändert.</param>
		public void Update(TItemInfo currentItemInfo, IList<TItemInfo> availableItemInfos, bool? isVisible, bool? isChanged)
		{
			// Order matters: the selection is matched against the current item in the already
			// refreshed available items, so current and available must be updated first.
			UpdateCurrentItem(currentItemInfo);
			UpdateAvailableItems(availableItemInfos);
			UpdateSelectedItem();

			// A null flag leaves the previous state untouched rather than resetting it.
			if (isVisible.HasValue)
			{
				IsVisible = isVisible.Value;
			}
			if (isChanged.HasValue)
			{
				IsChanged = isChanged.Value;
			}
		}

		/// <summary>
		/// Returns a deep copy marked as selected, so the response never shares state with the
		/// displayed adapter; default when nothing changed.
		/// </summary>
		public TItemInfo GetItemForResponse(SiEManipulationMode manipulationMode)
		{
			var result = default(TItemInfo);
			if (HasChanges)
			{
				result = SelectedItem.ItemInfo.DeepCopy() as TItemInfo;
				if (result != null)
				{
					result.isSelected = true;
				}
			}

			return result;
		}

		/// <summary>
		/// erlaube explizites Loeschen aller ModelSelector Adapter
		/// </summary>
		/// <param name="cleanCurrentItem">clean ModelSelector CurrentItem</param>
		public void Cleanup(bool cleanCurrentItem = true)
		{
			// Adapters are cleaned up but not removed; callers clear the collection themselves.
			if (cleanCurrentItem && CurrentItem != null)
				CurrentItem.Cleanup();

			foreach (var availableItem in _availableItems)
			{
				availableItem.Cleanup();
			}
		}

		private void UpdateCurrentItem(TItemInfo currentItemInfo)
		{
			// On reset the old current adapter is cleaned before the helper replaces or updates
			// it.
			if (currentItemInfo.eMsgAction == SiEMessageAction.Reset && CurrentItem != null)
			{
				CurrentItem.Cleanup();
			}

			SiCSidePanelHelper.UpdateItemInfoProperty(currentItemInfo, () => CurrentItem, value => CurrentItem = value, _adapterConstructor);
		}

		private void UpdateAvailableItems(IList<TItemInfo> availableItemInfos)
		{
			// An empty or null list keeps the existing available items, so a partial update cannot
			// wipe the choices.
			if (availableItemInfos != null && availableItemInfos.Count > 0)
			{
				// Clear on an ObservableCollection raises Reset with no OldItems, so the
				// collection handler would not clean them; hence the explicit cleanup first,
				// keeping the current item.
				Cleanup(false);
				_availableItems.Clear();
				SiCSidePanelHelper.UpdateCollectionProperty(availableItemInfos, _availableItems, _adapterConstructor);
			}
		}

		/// <summary>
		///  Abgleich aller Items mit aktuellem Element
		/// </summary>
		private void UpdateSelectedItem()
		{
			if (CurrentItem != null)
			{
				// Searches the filtered view, so a hidden adapter with a matching identifier is
				// not selected and the selection becomes null.
				SelectedItem = AvailableItemsView.OfType<TAdapter>().Where(adapter => Equals(adapter.Identifier, CurrentItem.Identifier)).FirstOrDefault();
			}
			else
			{
				SelectedItem = null;
			}

		}

		private void _availableItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only removals and replacements carry old items; a Reset carries none.
			var oldItems = e.OldItems;
			if (oldItems != null)
			{
				foreach (var adapter in oldItems.OfType<TAdapter>())
				{
					adapter.Cleanup();
				}
			}
		}
	}
}
