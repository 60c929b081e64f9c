/*
 * Tests two collection helpers. One is a grouping view that buckets a source by a key function and
 * follows later source changes and its filter. The other is a sorted collection whose insert
 * positions depend on the sort direction.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using FenraNo.Base;
using FenraNo.Data;
using Xunit;

namespace Tests.FenraNo
{
    public class GroupingTests
    {
        [Fact]
        public void GroupingFollowsTheSourceAndTheFilterAndKeepsItsGroups()
        {
            var source = new ObservableCollection<object> { "anna", "bert", "alex" };
            var view = new SiCGroupingCollectionView<char, string, ObservableCollection<object>>(source, name => name[0]);
            var groupA = view.GetGroup('a');
            Assert.Equal(new[] { 'a', 'b' }, view.Groups.Select(g => g.Key));
            Assert.Equal(new[] { "anna", "alex" }, groupA.Items);

            // With bert filtered out, group 'b' has no items and disappears. The existing 'a'
            // group object is kept and receives the added adam.
            view.Filter = name => name != "bert";
            source.Add("adam");

            Assert.Equal(new[] { 'a' }, view.Groups.Select(g => g.Key));
            Assert.Same(groupA, view.GetGroup('a'));
            Assert.Equal(new[] { "anna", "alex", "adam" }, groupA.Items);
            Assert.Null(view.GetGroup('b'));
        }

        [Fact]
        public void SortedCollectionInsertsInOrderAndResortsOnDirectionChange()
        {
            var items = new SiCSortedObservableCollection<int> { 3, 1, 2, 2 };
            Assert.Equal(new[] { 1, 2, 2, 3 }, items);

            // Switching to descending re-sorts the existing 1, 2, 2, 3 as 3, 2, 2, 1, and the
            // added 0 is then placed at the end.
            items.SortOrder(ListSortDirection.Descending);
            items.Add(0);

            Assert.Equal(new[] { 3, 2, 2, 1, 0 }, items);
        }
    }
}
