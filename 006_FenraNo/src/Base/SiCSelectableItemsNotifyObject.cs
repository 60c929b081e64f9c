/*
 * The constructor hooks both collections to handlers that keep them in step. Adding a child to
 * Items makes this its Parent and forwards its property changes to OnItemPropertyChanged; removing
 * it unhooks it and drops it from the selection. Changes of SelectedItems only flip IsSelected on
 * the items before SelectedItemsChanged is raised, so the list leads and the flags follow it.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using FenraNo.Collection;

namespace FenraNo.Base
{
    /// <summary>
    /// Selectable item that holds child items and the selected ones among them. An item in
    /// SelectedItems is marked selected, and one taken out of it unselected.
    /// </summary>
    public class SiCSelectableItemsNotifyObject<T> : SiCSelectableItemNotifyObject
    {
        public SiCSelectableItemsNotifyObject()
        {
            Items = new SiCObservableCollection<T>();
            SelectedItems = new SiCObservableCollection<T>();
            // Items and SelectedItems are set only here, so these handlers stay attached for the
            // life of the object.
            Items.CollectionChanged += (s, e) => OnItemsChanged(e);
            SelectedItems.CollectionChanged += (s, e) => OnSelectedItemsChanged(e);
        }

        public event NotifyCollectionChangedEventHandler SelectedItemsChanged;

        public SiCObservableCollection<T> Items { get; private set; }

        public SiCObservableCollection<T> SelectedItems { get; private set; }

        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    if (item is SiIChildObject child)
                    {
                        child.Parent = this;
                        child.PropertyChanged += Child_PropertyChanged;
                    }
                }
            }
            // An item that leaves the list leaves the selection too.
            if (e.OldItems != null)
            {
                // Unhooking comes before the removal from the selection, so the IsSelected change
                // that this removal causes is no longer forwarded to OnItemPropertyChanged.
                foreach (T item in e.OldItems)
                {
                    if (item is SiIChildObject child)
                    {
                        child.PropertyChanged -= Child_PropertyChanged;
                        child.Parent = null;
                    }
                    SelectedItems.Remove(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset carries no OldItems, so the whole selection is cleared instead of item
                // by item.
                SelectedItems.Clear();
            }
        }

        /// <summary>
        /// Called for every property change of a child item in Items.
        /// </summary>
        protected virtual void OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
        }

        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemPropertyChanged((SiIChildObject)sender, e.PropertyName);
        }

        protected virtual void OnSelectedItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    if (item is SiCSelectableItemNotifyObject selectable)
                    {
                        // Only SiCSelectableItemNotifyObject items get their flag set; other T
                        // values are kept in the list without any flag.
                        selectable.IsSelected = true;
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    if (item is SiCSelectableItemNotifyObject selectable)
                    {
                        selectable.IsSelected = false;
                    }
                }
            }
            // Raised after the flags are set, so handlers already see IsSelected matching the
            // list.
            SelectedItemsChanged?.Invoke(this, e);
        }
    }
}
