using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace FenraNo.Base
{
    /// <summary>
    /// Observable collection that keeps its items sorted, by their own comparison
    /// (IComparable), ascending or descending. An added item goes in behind the items equal to it.
    /// </summary>
    public class SiCSortedObservableCollection<T> : ObservableCollection<T>
    {
        private ListSortDirection _sortDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Sorts the items in the direction, and keeps them so.
        /// </summary>
        public void SortOrder(ListSortDirection sortDirection)
        {
            _sortDirection = sortDirection;
            List<T> sorted = this.OrderBy(item => item, Comparer<T>.Create(Compare)).ToList();
            for (int index = 0; index < sorted.Count; index++)
            {
                int oldIndex = IndexOf(sorted[index]);
                if (oldIndex != index)
                {
                    Move(oldIndex, index);
                }
            }
        }

        protected override void InsertItem(int index, T item)
        {
            int position = 0;
            while (position < Count && Compare(this[position], item) <= 0)
            {
                position++;
            }
            base.InsertItem(position, item);
        }

        private int Compare(T x, T y)
        {
            int result = Comparer.Default.Compare(x, y);
            return _sortDirection == ListSortDirection.Ascending ? result : -result;
        }
    }
}
