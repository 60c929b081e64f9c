using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenraNo.Collections
{
    /// <summary>
    /// A dictionary whose values can be bound to: <see cref="Values"/> reports every add and
    /// remove.
    /// </summary>
    public class SiCObservableDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        public ObservableCollection<TValue> Values { get; } = new ObservableCollection<TValue>();

        public TValue this[TKey key] => _dictionary[key];

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public void Add(TKey key, TValue value)
        {
            _dictionary.Add(key, value);
            Values.Add(value);
        }

        public bool Remove(TKey key)
        {
            if (!_dictionary.TryGetValue(key, out TValue value))
            {
                return false;
            }
            _dictionary.Remove(key);
            Values.Remove(value);
            return true;
        }
    }
}
