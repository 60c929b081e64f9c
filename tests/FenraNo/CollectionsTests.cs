using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using FenraNo;
using FenraNo.Collection;
using FenraNo.Collections;
using Xunit;

namespace Tests.FenraNo
{
    public class CollectionsTests
    {
        [Fact]
        public void ObservableCollectionAddsARangeItemByItem()
        {
            var collection = new SiCObservableCollection<string>(new[] { "a" });
            var changes = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => changes.Add(e.Action);

            collection.AddRange(new[] { "c", "d" });

            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add }, changes);
            Assert.Equal(new[] { "a", "c", "d" }, collection);
        }

        [Fact]
        public void ListDictionaryKeepsTheOrderItWasFilledIn()
        {
            var dictionary = new SiCListDictionary<string, int> { };
            dictionary.Add("z", 1);
            dictionary.Add("a", 2);
            dictionary.Add("m", 3);

            Assert.True(dictionary.Remove("a"));
            Assert.False(dictionary.Remove("a"));
            Assert.False(dictionary.ContainsKey("a"));
            Assert.Equal(new[] { "z", "m" }, dictionary.Select(entry => entry.Key));
        }

        [Fact]
        public void ItemHelperReplaysTheItemsAndReportsChanges()
        {
            var collection = new ObservableCollection<int> { 1, 2 };
            var events = new List<string>();

            collection.RegisterItemHelper(i => events.Add("+" + i), i => events.Add("-" + i), () => events.Add("reset"), true);
            collection.Add(3);
            collection.Remove(1);
            collection.Clear();

            Assert.Equal(new[] { "+1", "+2", "+3", "-1", "reset" }, events);
        }

        [Fact]
        public void SortedListKeepsTheOrderOfEqualItems()
        {
            var items = new[] { "bb", "a", "cc", "d" };

            IList<string> sorted = items.ToSortedList(Comparer<string>.Create((x, y) => x.Length.CompareTo(y.Length)));

            Assert.Equal(new[] { "a", "d", "bb", "cc" }, sorted);
        }
        [Fact]
        public void DefaultThenSourceIndexComparerUsesTheSourceOrderWhereItemsDoNotCompare()
        {
            object first = new object();
            object second = new object();
            var plain = new SiCDefaultThenSourceIndexComparer<object>(new List<object> { second, first });
            var texts = new SiCDefaultThenSourceIndexComparer<string>(new List<string> { "b", "a" });

            Assert.True(plain.Compare(first, second) > 0);
            Assert.True(texts.Compare("a", "b") < 0);
        }
    }
}
