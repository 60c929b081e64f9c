using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenraNo
{
    /// <summary>
    /// Extension methods for collection views.
    /// </summary>
    public static class SiCCollectionViewExtensions
    {
        /// <summary>
        /// Shows only the items of type T that pass <paramref name="filter"/>. Where the view can
        /// filter live, it filters again whenever one of <paramref name="liveFilteringProperties"/>
        /// changes on an item, so those must name everything the filter reads.
        /// </summary>
        public static void InitializeCollectionView<T>(this ICollectionView view, Predicate<T> filter, IEnumerable<string> liveFilteringProperties)
        {
            view.Filter = item => item is T typedItem && filter(typedItem);

            if (view is ICollectionViewLiveShaping liveShaping && liveShaping.CanChangeLiveFiltering)
            {
                liveShaping.LiveFilteringProperties.Clear();
                foreach (string property in liveFilteringProperties)
                {
                    liveShaping.LiveFilteringProperties.Add(property);
                }
                liveShaping.IsLiveFiltering = true;
            }
        }
    }
}
