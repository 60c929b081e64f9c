/*
 * Builds a four-level chain of objects linked through Parent and checks how
 * SiCDataContext.FindParent walks up that chain to find an object of a requested type.
 */
using System.ComponentModel;
using FenraNo;
using FenraNo.Base;
using Xunit;

namespace Tests.FenraNo
{
    public class DataContextTests
    {
        private class Node : SiIChildObject
        {
            public object Parent { get; set; }

            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        }

        private class ListNode : Node
        {
        }

        [Fact]
        public void FindParentWalksUpToTheNearestHolderOfTheType()
        {
            var outerList = new ListNode();
            var innerList = new ListNode { Parent = outerList };
            var group = new Node { Parent = innerList };
            var item = new ListNode { Parent = group };

            // item is itself a ListNode, so the last argument decides whether it counts. With
            // false the walk skips item, passes group and stops at innerList; with true it returns
            // item.
            Assert.Same(innerList, SiCDataContext.FindParent(item, typeof(ListNode), false));
            Assert.Same(item, SiCDataContext.FindParent(item, typeof(ListNode), true));
            Assert.Null(SiCDataContext.FindParent(outerList, typeof(ListNode), false));
            Assert.Null(SiCDataContext.FindParent("no child object", typeof(ListNode), false));
        }
    }
}
