/*
 * Holds a key and an observable list of its items. The grouping view refills that same list
 * through SetItems, so the Items object is never replaced across regroups.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenraNo.Data
{
    /// <summary>
    /// The items of a grouping collection view that share a key.
    /// </summary>
    public class SiCGroup<TKey, TItem>
    {
        public SiCGroup(TKey key)
        {
            Key = key;
            Items = new ObservableCollection<TItem>();
        }

        public TKey Key { get; private set; }

        public ObservableCollection<TItem> Items { get; private set; }

        public bool IsEmpty
        {
            get { return Items.Count == 0; }
        }

        /// <summary>
        /// Clears and re-adds one by one, so observers see a reset followed by one add per item.
        /// </summary>
        internal void SetItems(IEnumerable<TItem> items)
        {
            Items.Clear();
            foreach (TItem item in items)
            {
                Items.Add(item);
            }
        }
    }
}
