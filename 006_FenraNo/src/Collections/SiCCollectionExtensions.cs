using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace FenraNo.Collections
{
    /// <summary>
    /// Helpers for collections.
    /// </summary>
    public static class SiCCollectionExtensions
    {
        /// <summary>
        /// Calls <paramref name="added"/> for each item added to <paramref name="collection"/>,
        /// <paramref name="removed"/> for each item removed and <paramref name="reset"/> when it is
        /// reset; with <paramref name="includeExisting"/>, <paramref name="added"/> first runs for
        /// the items it already holds.
        /// </summary>
        public static void RegisterItemHelper<T>(this ObservableCollection<T> collection, Action<T> added, Action<T> removed, Action reset, bool includeExisting)
        {
            if (includeExisting)
            {
                foreach (T item in collection.ToList())
                {
                    added(item);
                }
            }
            collection.CollectionChanged += (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    reset();
                    return;
                }
                foreach (T item in e.OldItems?.Cast<T>() ?? Enumerable.Empty<T>())
                {
                    removed(item);
                }
                foreach (T item in e.NewItems?.Cast<T>() ?? Enumerable.Empty<T>())
                {
                    added(item);
                }
            };
        }

        /// <summary>
        /// The items sorted by <paramref name="comparer"/>; equal items keep their order.
        /// </summary>
        public static IList<T> ToSortedList<T>(this IEnumerable<T> items, IComparer<T> comparer)
        {
            return items.OrderBy(item => item, comparer).ToList();
        }
    }
}
