/*
 * Compares blank infos with two comparers. SiCBlankGUIDComparer matches on the GUID alone and
 * gives equal hash codes to matching blanks, as Equals requires. SiCBlankComparer also separates a
 * later modification time and accepts a copy with the same GUID and time.
 */
using System;
using System.Collections.Generic;
using SiCManagedCamDtoComparer;
using SiManagedCAMServerWrapper;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCManagedCamDtoComparerTests
    {
        [Fact]
        public void BlankOfTheSameGuidIsTheSameBlankButChangedWhenModifiedLater()
        {
            var day = new DateTime(2024, 1, 1);
            var blank = new SManagedCamBlankInfo { m_sBlankGUID = "B", m_ModifiedAt = day };
            var changed = new SManagedCamBlankInfo { m_sBlankGUID = "B", m_ModifiedAt = day.AddHours(1) };
            IEqualityComparer<SManagedCamBlankInfo> byGuid = new SiCBlankGUIDComparer(), full = new SiCBlankComparer();

            Assert.True(byGuid.Equals(blank, changed));
            Assert.Equal(byGuid.GetHashCode(blank), byGuid.GetHashCode(changed));
            Assert.False(full.Equals(blank, changed));
            Assert.True(full.Equals(blank, new SManagedCamBlankInfo { m_sBlankGUID = "B", m_ModifiedAt = day }));
        }
    }
}
