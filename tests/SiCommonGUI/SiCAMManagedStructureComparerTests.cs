/*
 * Unions two manufacturer lists with SiCCAMManufacturerComparer and expects IDs 1, 2, 3. The
 * manufacturer with ID 2 is in both lists but appears once, and Union keeps the order in which
 * items are first seen.
 */
using System.Collections.Generic;
using System.Linq;
using SiCAMManagedStructureComparer;
using SiCAMManagedStructures;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCAMManagedStructureComparerTests
    {
        [Fact]
        public void UnionOfTheBlankQueriesListsEachManufacturerOnce()
        {
            var first = new List<SiSCAMManufacturer> { new SiSCAMManufacturer { ManufacturerID = 1, ManufacturerName = "A" }, new SiSCAMManufacturer { ManufacturerID = 2, ManufacturerName = "B" } };
            var second = new List<SiSCAMManufacturer> { new SiSCAMManufacturer { ManufacturerID = 2, ManufacturerName = "B" }, new SiSCAMManufacturer { ManufacturerID = 3, ManufacturerName = "C" } };

            var union = first.Union(second, new SiCCAMManufacturerComparer()).Select(m => m.ManufacturerID);

            Assert.Equal(new uint[] { 1, 2, 3 }, union);
        }
    }
}
