using System;
using System.Collections;
using System.Collections.Generic;

namespace FenraNo
{
    /// <summary>
    /// Sorts items by their own comparison and, where that finds them equal or they have none, by
    /// their index in the source list.
    /// </summary>
    public class SiCDefaultThenSourceIndexComparer<T> : IComparer, IComparer<T>
    {
        private readonly IList<T> _source;

        public SiCDefaultThenSourceIndexComparer(IList<T> source)
        {
            _source = source;
        }

        public int Compare(T x, T y)
        {
            int result = x is IComparable<T> comparable ? comparable.CompareTo(y) : (x as IComparable)?.CompareTo(y) ?? 0;
            return result != 0 ? result : _source.IndexOf(x).CompareTo(_source.IndexOf(y));
        }

        int IComparer.Compare(object x, object y)
        {
            return Compare((T)x, (T)y);
        }
    }
}
