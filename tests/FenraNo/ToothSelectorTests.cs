/*
 * Sorts tooth numbers with SiCToothSorter. By default it sorts by number. With IsMultiQuadrant the
 * expected order descends within quadrants 1 and 4 and ascends within 2 and 3, so 11 and 21 end up
 * next to each other across the midline.
 */
using System.Collections.Generic;
using FenraNo.CustomControls.ToothSelector.Comparer;
using Xunit;

namespace Tests.FenraNo
{
    public class ToothSelectorTests
    {
        [Fact]
        public void ToothSorterOrdersByNumberOrAlongTheArchAcrossTheMidline()
        {
            var teeth = new List<int> { 16, 14, 15 };
            teeth.Sort(new SiCToothSorter());
            var arch = new SiCToothSorter { IsMultiQuadrant = true };
            var bothJaws = new List<int> { 31, 21, 42, 11, 32, 22, 41, 12 };
            bothJaws.Sort(arch);

            Assert.Equal(new[] { 14, 15, 16 }, teeth);
            Assert.Equal(new[] { 12, 11, 21, 22, 42, 41, 31, 32 }, bothJaws);
            Assert.True(arch.Compare(0, 11) < 0);
            Assert.True(arch.Compare(11, 1) > 0);
        }
    }
}
