using System.Collections;
using System.ComponentModel;

namespace FenraNo
{
    /// <summary>
    /// Base of the comparers that sort list rows by the value of one of their properties.
    /// </summary>
    public abstract class SiCComparatorBase : IComparer
    {
        /// <summary>
        /// The property whose values are compared; empty to compare the rows themselves.
        /// </summary>
        public string PropertyName { get; set; }

        public ListSortDirection SortDirection { get; set; }

        public abstract int Compare(object x, object y);

        /// <summary>
        /// The two values to compare for the rows <paramref name="x"/> and <paramref name="y"/>.
        /// </summary>
        protected abstract object[] GetSourceObjects(object x, object y);
    }
}
