using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using FenraNo.Base;
using FenraNo.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Selection list that keeps one item model of type TItem for each info of type TInfo the host
    /// sends: an info without a model adds one, an info with a model updates it.
    /// Its users in 007 name it in this namespace; it is here because FenraNo's
    /// SiCSelectionListModel&lt;T&gt; builds on it.
    /// </summary>
    public abstract class SiCSelectionListModel<TItem, TInfo> : SiCSelectableItemsNotifyObject<SiCSelectionListKey, TItem>, SiISortedSelectionList
        where TItem : class, SiISelectionListItem
    {
        private readonly Dictionary<TItem, TInfo> _infos = new Dictionary<TItem, TInfo>();
        private SiESelectionListType _selectionListType;
        private ListSortDirection _sortDirection;
        private bool _isAnyItemVisible;

        public SiESelectionListType SelectionListType
        {
            get { return _selectionListType; }
            set
            {
                _selectionListType = value;
                OnPropertyChanged(nameof(SelectionListType));
            }
        }

        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
            set
            {
                if (_sortDirection != value)
                {
                    _sortDirection = value;
                    OnSortDirectionChanged(value);
                }
            }
        }

        /// <summary>
        /// True while the list is visible and holds a visible item.
        /// </summary>
        public bool IsAnyItemVisible
        {
            get { return _isAnyItemVisible; }
            private set
            {
                if (_isAnyItemVisible != value)
                {
                    _isAnyItemVisible = value;
                    OnIsAnyItemVisible(EventArgs.Empty);
                }
            }
        }

        public virtual Type ContainerType
        {
            get { return null; }
        }

        /// <summary>
        /// Adds a model for the info, or updates the model that is there for it.
        /// </summary>
        public virtual void AddItem(TInfo info)
        {
            TItem itemModel = GetItemModel(info);
            if (itemModel != null)
            {
                _infos[itemModel] = info;
                OnItemUpdated(info, itemModel);
                return;
            }
            itemModel = CreateItemModel(info);
            if (itemModel == null)
            {
                return;
            }
            _infos[itemModel] = info;
            Items.Add(itemModel);
            OnItemAdded(info, itemModel);
        }

        /// <summary>
        /// Adds or updates the models of all infos in the list, then reports the added and the
        /// updated ones as a range.
        /// </summary>
        public virtual void AddRange(IList list)
        {
            List<TInfo> added = new List<TInfo>();
            List<TInfo> updated = new List<TInfo>();
            foreach (TInfo info in list)
            {
                if (GetItemModel(info) != null)
                {
                    updated.Add(info);
                }
                else
                {
                    added.Add(info);
                }
                AddItem(info);
            }
            OnItemRangeAdded(added);
            OnItemRangeUpdated(updated);
        }

        public virtual bool UpdateItem(TInfo info)
        {
            TItem itemModel = GetItemModel(info);
            if (itemModel == null)
            {
                return false;
            }
            _infos[itemModel] = info;
            OnItemUpdated(info, itemModel);
            return true;
        }

        /// <summary>
        /// Updates the models of the infos in the list that have one, then reports those as a range.
        /// </summary>
        public virtual void UpdateRange(IList list)
        {
            List<TInfo> updated = new List<TInfo>();
            foreach (TInfo info in list)
            {
                if (UpdateItem(info))
                {
                    updated.Add(info);
                }
            }
            OnItemRangeUpdated(updated);
        }

        /// <summary>
        /// Removes the models of the infos in the list that have one, then reports those as a range.
        /// </summary>
        public virtual void RemoveRange(IList list)
        {
            List<TInfo> removed = new List<TInfo>();
            foreach (TInfo info in list)
            {
                if (RemoveItem(info))
                {
                    removed.Add(info);
                }
            }
            OnItemRangeRemoved(removed);
        }

        public virtual bool RemoveItem(TInfo info)
        {
            TItem itemModel = GetItemModel(info);
            if (itemModel == null)
            {
                return false;
            }
            _infos.Remove(itemModel);
            Items.Remove(itemModel);
            OnItemRemoved(info, itemModel);
            return true;
        }

        public virtual void ClearItems()
        {
            _infos.Clear();
            Items.Clear();
            OnItemsCleared();
        }

        public virtual bool ShowOnCrystalLayer()
        {
            return true;
        }

        /// <summary>
        /// Returns the first selected item, or null.
        /// </summary>
        public virtual object GetSelectedItem()
        {
            foreach (TItem item in Items)
            {
                if (item.IsSelected)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Infos of another type than TInfo are not this list's; they are neither added nor found.
        /// </summary>
        void SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.AddItem(SiSListItemInfoBase info)
        {
            if (info is TInfo typedInfo)
            {
                AddItem(typedInfo);
            }
        }

        bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.UpdateItem(SiSListItemInfoBase info)
        {
            return info is TInfo typedInfo && UpdateItem(typedInfo);
        }

        bool SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.RemoveItem(SiSListItemInfoBase info)
        {
            return info is TInfo typedInfo && RemoveItem(typedInfo);
        }

        /// <summary>
        /// Creates an empty model for the info; the list fills it through OnItemAdded.
        /// </summary>
        protected abstract TItem CreateItemModel(TInfo info);

        /// <summary>
        /// Returns the model that was added or last updated with this info, or null.
        /// </summary>
        protected virtual TItem GetItemModel(TInfo info)
        {
            foreach (KeyValuePair<TItem, TInfo> pair in _infos)
            {
                if (Equals(pair.Value, info))
                {
                    return pair.Key;
                }
            }
            return null;
        }

        protected virtual void OnItemAdded(TInfo info, TItem itemModel)
        {
            itemModel.Update(info);
        }

        protected virtual void OnItemUpdated(TInfo info, TItem itemModel)
        {
            itemModel.Update(info);
        }

        protected virtual void OnItemRemoved(TInfo info, TItem itemModel)
        {
        }

        protected virtual void OnItemsCleared()
        {
        }

        protected virtual void OnItemRangeAdded(IList list)
        {
        }

        protected virtual void OnItemRangeUpdated(IList list)
        {
        }

        protected virtual void OnItemRangeRemoved(IList list)
        {
        }

        protected virtual void OnIsAnyItemVisible(EventArgs eventArgs)
        {
            OnPropertyChanged(nameof(IsAnyItemVisible));
        }

        protected override void OnIsVisibleChanged(EventArgs e)
        {
            base.OnIsVisibleChanged(e);
            UpdateIsAnyItemVisible();
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            UpdateIsAnyItemVisible();
        }

        protected override void OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
            base.OnItemPropertyChanged(item, propertyName);
            if (propertyName == nameof(IsVisible))
            {
                UpdateIsAnyItemVisible();
            }
        }

        private void UpdateIsAnyItemVisible()
        {
            IsAnyItemVisible = IsVisible && Items.Any(item => item.IsVisible);
        }

        protected virtual void OnSortDirectionChanged(ListSortDirection sortDirection)
        {
            OnPropertyChanged(nameof(SortDirection));
        }
    }
}
