using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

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
            Items = new ObservableCollection<T>();
            SelectedItems = new ObservableCollection<T>();
            Items.CollectionChanged += (s, e) => OnItemsChanged(e);
            SelectedItems.CollectionChanged += (s, e) => OnSelectedItemsChanged(e);
        }

        public event NotifyCollectionChangedEventHandler SelectedItemsChanged;

        public ObservableCollection<T> Items { get; private set; }

        public ObservableCollection<T> SelectedItems { get; private set; }

        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // An item that leaves the list leaves the selection too.
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    SelectedItems.Remove(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                SelectedItems.Clear();
            }
        }

        protected virtual void OnSelectedItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    if (item is SiCSelectableItemNotifyObject selectable)
                    {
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
            SelectedItemsChanged?.Invoke(this, e);
        }
    }
}
