using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;

namespace FenraNo.Collections
{
    /// <summary>
    /// A view over a collection of <typeparamref name="T"/> that reports its current item typed.
    /// </summary>
    public class SiCTypedCollectionViewSource<T> : CollectionViewSource
    {
        public SiCTypedCollectionViewSource(IEnumerable<T> source)
        {
            Source = source;
            View.CurrentChanged += View_CurrentChanged;
        }

        /// <summary>
        /// Raised when the view's current item changed.
        /// </summary>
        public event EventHandler<SiCCurrentItemChangedEventArgs<T>> CurrentItemChanged;

        private void View_CurrentChanged(object sender, EventArgs e)
        {
            T current = View.CurrentItem is T item ? item : default(T);
            CurrentItemChanged?.Invoke(this, new SiCCurrentItemChangedEventArgs<T>(current, View.CurrentPosition));
        }
    }
}
