using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenraNo.Collection
{
    /// <summary>
    /// A collection that reports every change to its bindings.
    /// </summary>
    public class SiCObservableCollection<T> : ObservableCollection<T>
    {
        public SiCObservableCollection()
        {
        }

        public SiCObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Adds the items one by one, so each is reported as added.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }
    }
}
