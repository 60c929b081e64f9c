using VelleVan.Consts;
using System;
using System.Linq;
using FenraNo.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace SiCommonGUI.ViewModel.SelectionList
{
    /// <summary>
    /// SelectionList ViewModel, which is able to embed an item model collection (TItemModel),
    /// which is generated on demand from an item data model.
    /// </summary>
    /// <typeparam name="TItemModel">The item model type stored in the collection</typeparam>
    /// <typeparam name="TItemData">The item data type stored in the item model</typeparam>
    public abstract class SiCExtendedSelectionListViewModel<TItemModel, TItemData> : SiCNotificationBase, SiCommonGUI.Controls.SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>
        where TItemModel : SiCommonGUI.ViewModel.Data.SiCGeneratedDataViewModelsListBase<TItemData>
        where TItemData : SiSListItemInfoBase
    {
        private SiCSelectionListKey _guiElementKey;
        private SiESelectionListType _selectionListType;
        private bool _isVisible;
        private bool _isEnabled;
        private bool _isAnyItemVisible;

        // ---- PUBLIC SECTION (Methods) --------------------------------------------------

        /// <summary>
        /// Creates a new item model from an item data
        /// </summary>
        /// <param name="info">The item data</param>
        /// <returns>Returns the created item model</returns>
        protected abstract TItemModel CreateItemModel(TItemData info);

        /// <summary>
        /// Searches for an item model by an item data
        /// </summary>
        /// <param name="info">The item data to search for</param>
        /// <returns>The found item model or null</returns>
        protected abstract TItemModel GetItemModel(TItemData info);

        // ---- PUBLIC SECTION (Properties) -----------------------------------------------

        /// <summary>
        /// Gets the collection containing all item models
        /// </summary>
        protected FenraNo.Collection.SiCObservableCollection<TItemModel> ItemsCollection { get; private set; }

        /// <summary>
        /// Gets the list collection view
        /// </summary>
        public ListCollectionView ItemsView { get; private set; }

        /// <summary>
        /// Indicates whether any item is visible in the SelectionList
        /// </summary>
        public bool IsAnyItemVisible
        {
            get { return _isAnyItemVisible; }
            set { SetField(ref _isAnyItemVisible, value); }
        }

        // ---- PUBLIC SECTION (Constructor) ----------------------------------------------

        /// <summary>
        /// Initializes the ViewModel
        /// </summary>
        public SiCExtendedSelectionListViewModel()
        {
            // The handler is attached before the view is created so that every later add, remove
            // or clear keeps IsAnyItemVisible and the per-item PropertyChanged subscriptions in
            // step.
            ItemsCollection = new FenraNo.Collection.SiCObservableCollection<TItemModel>();
            ItemsCollection.CollectionChanged += ItemsCollection_CollectionChanged;

            // The default view is shared by every binding to this collection, so sorting,
            // filtering or currency set on it affects them all; the cast leaves ItemsView null if
            // the default view is not a ListCollectionView.
            ItemsView = CollectionViewSource.GetDefaultView(ItemsCollection) as ListCollectionView;
        }

        // ---- PROTECETD SECTION (Methods) ------------------------------------------------

        /// <summary>
        /// Adds the PropertyChanged eventhandler to given items
        /// </summary>
        /// <param name="items">The items, which should be watched for a property change</param>
        private void AddItemPropertyChanged(IEnumerable items)
        {
            if (items != null)
            {
                // OfType skips items that do not implement INotifyPropertyChanged, so they are not
                // watched and their visibility changes alone do not update IsAnyItemVisible.
                foreach (INotifyPropertyChanged item in items.OfType<INotifyPropertyChanged>())
                {
                    item.PropertyChanged += OnItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Removes the PropertyChanged eventhandler from given items
        /// </summary>
        /// <param name="items">The items, for which watching them for a property change should be stopped</param>
        private void RemoveItemPropertyChanged(IEnumerable items)
        {
            if (items != null)
            {
                foreach (INotifyPropertyChanged item in items.OfType<INotifyPropertyChanged>())
                {
                    item.PropertyChanged -= OnItemPropertyChanged;
                }
            }
        }

        /// <summary>
        /// PropertyChanged eventhandler helper method, which determines, wheter any item is visible or not.
        /// This method is called when a property in any item is changed.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event arguments</param>
        protected virtual void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // avoid calling CheckItemsVisible for every property change
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName.Equals("IsVisible"))
            {
                // An empty or null property name means all properties may have changed, so
                // visibility is recomputed then as well as for IsVisible.
                IsAnyItemVisible = CheckItemsVisible();
            }
        }

        /// <summary>
        /// Determines whether any item in the SelectionList is visible
        /// </summary>
        /// <returns>True if any item is visible, otherwise false</returns>
        private bool CheckItemsVisible()
        {
            // Returns false for an empty collection and stops at the first visible model, so the
            // cost is linear only while items are hidden.
            if (ItemsCollection.Count > 0)
            {
                foreach (var model in ItemsCollection)
                {
                    if(model.IsVisible)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// SelectionListTypeChanged event, which is called when the SelectionList type has been changed
        /// </summary>
        protected virtual void OnSelectionListTypeChanged() { }

        /// <summary>
        /// ItemAdded event, which is called after an item model has been added to the collection
        /// </summary>
        /// <param name="info">The item data from which the item model is generated</param>
        protected virtual void OnItemAdded(TItemData info) { }

        /// <summary>
        /// ItemRangeAdded event, which is called after a range of item model has been added to the collection
        /// </summary>
        /// <param name="list">The range (list) of item data from which the item models are generated</param>
        protected virtual void OnItemRangeAdded(IList list) { }

        /// <summary>
        /// ItemUpdated event, which is called after an item model has been updated within the collection
        /// </summary>
        /// <param name="info">The item data with which the item model is updated</param>
        protected virtual void OnItemUpdated(TItemData info) { }

        /// <summary>
        /// ItemRemoved event, which is called after an item model has been removed from the collection
        /// </summary>
        /// <param name="info">The item data</param>
        protected virtual void OnItemRemoved(TItemData info) { }

        /// <summary>
        /// ItemCleared event, which is called after all item models has been removed from the collection
        /// </summary>
        protected virtual void OnItemsCleared() { }

        /// <summary>
        /// ItemsCollection change eventhandler
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The change event arguments</param>
        protected virtual void ItemsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch(e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddItemPropertyChanged(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveItemPropertyChanged(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Reset:
                // For Reset, OldItems is null after Clear, so the removed items keep this handler
                // attached; only the null checks in the helpers keep this branch from throwing.
                case NotifyCollectionChangedAction.Replace:
                    RemoveItemPropertyChanged(e.OldItems);
                    AddItemPropertyChanged(e.NewItems);
                    break;

            }

            // Recomputed after every change kind, including Move, so the flag reflects the
            // collection as it stands after the change.
            IsAnyItemVisible = CheckItemsVisible();
        }

        // ---- PUBLIC SECTION (Properties) -------------------------------------

        /// <summary>
        /// Gets or sets the SelectionList key
        /// </summary>
        public SiCSelectionListKey GuiElementKey
        {
            get { return _guiElementKey; }
            set { SetField(ref _guiElementKey, value); }
        }

        // ---- PUBLIC SECTION (Methods) ----------------------------------------

        /// <summary>
        /// Adds a new item to the SelectionList
        /// </summary>
        /// <param name="info">The item data</param>
        public virtual void AddItem(SiSListItemInfoBase info)
        {
            // A value that is not a TItemData reaches CreateItemModel as null, and that result is
            // added to the collection as is.
            TItemModel itemModel = CreateItemModel(info as TItemData);

            ItemsCollection.Add(itemModel);

            OnItemAdded(info as TItemData);
        }

        /// <summary>
        /// Add a range of new items to the SelectionList
        /// </summary>
        /// <param name="list">The item data range to add</param>
        public virtual void AddRange(IList list)
        {
            List<TItemModel> itemModels = new List<TItemModel>();

            // Every element must be a TItemData; any other type makes the cast in this loop throw
            // before anything has been added.
            foreach(TItemData info in list)
            {
                TItemModel itemModel = CreateItemModel(info);
                // AddRange calls Update right after creation while AddItem does not, so
                // CreateItemModel must not rely on Update being called.
                itemModel.Update(info);
                itemModels.Add(itemModel);
            }

            // All models are added in one call, so OnItemAdded runs only after the whole range is
            // in the collection.
            ItemsCollection.AddRange(itemModels);

            foreach(TItemData info in list)
            {
                OnItemAdded(info);
            }

            OnItemRangeAdded(list);
        }

        /// <summary>
        /// Updates an item with new item data
        /// </summary>
        /// <param name="info">The item data to search the item for and to update it with</param>
        /// <returns>Returns true, when the item could be updated, otherwise false</returns>
        public virtual bool UpdateItem(SiSListItemInfoBase info)
        {
            // The result is null both when the cast fails and when no model matches; either way
            // only the debug log is written and false is returned.
            TItemModel itemModel = GetItemModel(info as TItemData);

            if(itemModel != null)
            {
                itemModel.Update(info as TItemData);

                OnItemUpdated(info as TItemData);
            }
            else if(SiCLogger.IsDevelopmentLoggingEnabled)
            {
                SiCLogger.LogWithObjectMembers(SiELogLevel.Debug, "UpdateItem: Cannot find item in SelectionList", info);
            }

            return itemModel != null;
        }

        /// <summary>
        /// Removes an item from the SelectionList
        /// </summary>
        /// <param name="info">The item data, which should be removed</param>
        /// <returns>True, when the item could be removed, otherwise false</returns>
        public virtual bool RemoveItem(SiSListItemInfoBase info)
        {
            TItemModel item = GetItemModel(info as TItemData);

            // Remove with a null model just returns false, yet OnItemRemoved is still called
            // below, so overrides must cope with data that was never in the list.
            bool bRemoveResult = ItemsCollection.Remove(item);

            OnItemRemoved(info as TItemData);

            return bRemoveResult;
        }

        /// <summary>
        /// Clears the whole ItemsCollection
        /// </summary>
        public virtual void ClearItems()
        {
            // The Reset raised here goes through ItemsCollection_CollectionChanged, which sets
            // IsAnyItemVisible to false before OnItemsCleared runs.
            ItemsCollection.Clear();

            OnItemsCleared();
        }

        /// <summary>
        /// Gets or sets the SelectionList type
        /// </summary>
        public SiESelectionListType SelectionListType
        {
            get { return _selectionListType; }
            set
            {
                // OnSelectionListTypeChanged runs only when SetField reports a real change;
                // assigning the same type again does not call it.
                bool changed = SetField(ref _selectionListType, value);
                if (changed)
                {
                    OnSelectionListTypeChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the SelectionList is visible
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetField(ref _isVisible, value); }
        }

        /// <summary>
        /// Gets or sets whether the SelectionList is enabled
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetField(ref _isEnabled, value); }
        }

        /// <summary>
        /// Gets whether the SelectionList should be shown on the crystal layer
        /// </summary>
        /// <returns>True, when the SelectionList should be shown on the crystal layer, otherwise false</returns>
        public virtual bool ShowOnCrystalLayer()
        {
            return false;
        }

        /// <summary>
        /// Gets the SelectionList container type
        /// </summary>
        public virtual Type ContainerType
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the selected SelectionList item
        /// </summary>
        /// <returns>The selected item or null</returns>
        public virtual Object GetSelectedItem()
        {
            return null;
        }
    }
}
