/*
 * Keeps key-value pairs in a list in insertion order, so enumeration yields them as added;
 * ContainsKey and Remove find a key by a linear scan using the key type's default equality.
 */
using System.Collections;
using System.Collections.Generic;

namespace FenraNo.Collections
{
    /// <summary>
    /// A dictionary that keeps its entries in the order they were added.
    /// </summary>
    public class SiCListDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly List<KeyValuePair<TKey, TValue>> _entries = new List<KeyValuePair<TKey, TValue>>();

        public int Count => _entries.Count;

        public bool ContainsKey(TKey key)
        {
            return IndexOf(key) >= 0;
        }

        /// <summary>
        /// Appends without checking the key, so a duplicate key gives a second entry, and Remove
        /// drops only the first of them.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            _entries.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        public bool Remove(TKey key)
        {
            int index = IndexOf(key);
            if (index < 0)
            {
                return false;
            }
            _entries.RemoveAt(index);
            return true;
        }

        public void Clear()
        {
            _entries.Clear();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The first entry whose key equals the given one, or -1 when none does.
        /// </summary>
        private int IndexOf(TKey key)
        {
            return _entries.FindIndex(entry => EqualityComparer<TKey>.Default.Equals(entry.Key, key));
        }
    }
}
