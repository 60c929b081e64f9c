using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace FenraNo.Data
{
    /// <summary>
    /// Groups the items of type TItem of a source collection by the key the group property getter
    /// gives them, leaving out the items the filter rejects. The groups follow every change of the
    /// source and of the filter; a group keeps its identity while its key has items.
    /// </summary>
    public class SiCGroupingCollectionView<TKey, TItem, TCollection>
        where TCollection : IEnumerable, INotifyCollectionChanged
    {
        private readonly TCollection _source;
        private Func<TItem, bool> _filter;

        public SiCGroupingCollectionView(TCollection source, Func<TItem, TKey> groupPropertyGetter)
        {
            _source = source;
            GroupPropertyGetter = groupPropertyGetter;
            Groups = new ObservableCollection<SiCGroup<TKey, TItem>>();
            _source.CollectionChanged += (s, e) => Regroup();
            Regroup();
        }

        public Func<TItem, TKey> GroupPropertyGetter { get; private set; }

        /// <summary>
        /// The groups in the order their keys first appear in the source.
        /// </summary>
        public ObservableCollection<SiCGroup<TKey, TItem>> Groups { get; private set; }

        /// <summary>
        /// Items for which the filter gives false are in no group; null lets all items pass.
        /// </summary>
        public Func<TItem, bool> Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                Regroup();
            }
        }

        /// <summary>
        /// The group of the key, or null if no item has it.
        /// </summary>
        public SiCGroup<TKey, TItem> GetGroup(TKey key)
        {
            return Groups.FirstOrDefault(group => Equals(group.Key, key));
        }

        private void Regroup()
        {
            List<TItem> items = _source.OfType<TItem>().Where(item => _filter == null || _filter(item)).ToList();
            List<TKey> keys = items.Select(GroupPropertyGetter).Distinct().ToList();
            foreach (SiCGroup<TKey, TItem> group in Groups.Where(group => !keys.Contains(group.Key)).ToList())
            {
                Groups.Remove(group);
            }
            foreach (TKey key in keys)
            {
                SiCGroup<TKey, TItem> group = GetGroup(key);
                if (group == null)
                {
                    group = new SiCGroup<TKey, TItem>(key);
                    Groups.Add(group);
                }
                group.SetItems(items.Where(item => Equals(GroupPropertyGetter(item), key)));
            }
        }
    }
}
