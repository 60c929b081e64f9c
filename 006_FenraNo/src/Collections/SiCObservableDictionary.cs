/*
 * Pairs a Dictionary for key lookup with an ObservableCollection of the values; Add, Remove and
 * Clear update both, and the collection's change events are raised again as this object's
 * CollectionChanged, with this object as sender.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace FenraNo.Collections
{
    /// <summary>
    /// A dictionary whose values can be bound to: <see cref="Values"/> reports every add and
    /// remove, and so does the dictionary itself.
    /// </summary>
    public class SiCObservableDictionary<TKey, TValue> : INotifyCollectionChanged
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        public SiCObservableDictionary()
        {
            // Forwards every change of Values, including the reset from Clear, so listeners of the
            // dictionary get the same event args.
            Values.CollectionChanged += (sender, e) => CollectionChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public ObservableCollection<TValue> Values { get; } = new ObservableCollection<TValue>();

        public Dictionary<TKey, TValue>.KeyCollection Keys => _dictionary.Keys;

        public int Count => _dictionary.Count;

        public TValue this[TKey key] => _dictionary[key];

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public void Add(TKey key, TValue value)
        {
            _dictionary.Add(key, value);
            // Runs after the dictionary's Add, so a duplicate key throws there and Values stays
            // unchanged.
            Values.Add(value);
        }

        public bool Remove(TKey key)
        {
            if (!_dictionary.TryGetValue(key, out TValue value))
            {
                return false;
            }
            _dictionary.Remove(key);
            // Takes out the first item in Values that is equal to this value by the value type's
            // equality.
            Values.Remove(value);
            return true;
        }

        public void Clear()
        {
            _dictionary.Clear();
            Values.Clear();
        }
    }
}
