using System;
using System.Collections.Generic;
using System.Linq;
using SiCManagedCamDtoComparer;
using SiManagedCAMServerWrapper;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCManagedCamDtoComparerTests
    {
        [Fact]
        public void CacheQueriesSplitBlanksIntoRemovedAddedAndModified()
        {
            var day = new DateTime(2024, 1, 1);
            var previous = new List<SManagedCamBlankInfo>
            {
                new SManagedCamBlankInfo { m_sBlankGUID = "A", m_ModifiedAt = day },
                new SManagedCamBlankInfo { m_sBlankGUID = "B", m_ModifiedAt = day },
            };
            var current = new List<SManagedCamBlankInfo>
            {
                new SManagedCamBlankInfo { m_sBlankGUID = "B", m_ModifiedAt = day.AddHours(1) },
                new SManagedCamBlankInfo { m_sBlankGUID = "C", m_ModifiedAt = day },
            };
            var byGuid = new SiCBlankGUIDComparer();

            var removed = previous.Except(current, byGuid).Select(b => b.m_sBlankGUID);
            var added = current.Except(previous, byGuid).ToList();
            var modified = current.Except(added, byGuid).Except(previous, new SiCBlankComparer()).Select(b => b.m_sBlankGUID);

            Assert.Equal(new[] { "A" }, removed);
            Assert.Equal(new[] { "C" }, added.Select(b => b.m_sBlankGUID));
            Assert.Equal(new[] { "B" }, modified);
        }

        [Fact]
        public void RestorationWithoutGuidHashesToZero()
        {
            IEqualityComparer<SManagedCamRestorationInfo> comparer = new SiCRestorationGUIDAndModifiedAtComparer();

            Assert.Equal(0, comparer.GetHashCode(new SManagedCamRestorationInfo()));
            Assert.False(comparer.Equals(new SManagedCamRestorationInfo { m_sId = "R" }, null));
        }
    }
}
