using System.Collections.Generic;
using FenraNo.CustomControls.ToothSelector.Comparer;
using Xunit;

namespace Tests.FenraNo
{
    public class ToothSelectorTests
    {
        [Fact]
        public void ToothSorterOrdersByNumberWithinOneQuadrant()
        {
            var teeth = new List<int> { 16, 14, 15 };
            teeth.Sort(new SiCToothSorter());
            Assert.Equal(new[] { 14, 15, 16 }, teeth);
        }

        [Fact]
        public void ToothSorterOrdersAlongTheArchAcrossTheMidline()
        {
            var upper = new List<int> { 21, 11, 22, 12 };
            upper.Sort(new SiCToothSorter { IsMultiQuadrant = true });
            Assert.Equal(new[] { 12, 11, 21, 22 }, upper);

            var lower = new List<int> { 31, 42, 32, 41 };
            lower.Sort(new SiCToothSorter { IsMultiQuadrant = true });
            Assert.Equal(new[] { 42, 41, 31, 32 }, lower);
        }

        [Fact]
        public void ToothSorterKeepsJawNumbersInNumericOrder()
        {
            var sorter = new SiCToothSorter { IsMultiQuadrant = true };
            Assert.True(sorter.Compare(0, 11) < 0);
            Assert.True(sorter.Compare(11, 1) > 0);
        }
    }
}
