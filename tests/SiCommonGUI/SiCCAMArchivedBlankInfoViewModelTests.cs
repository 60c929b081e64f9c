/*
 * Builds view models from blank infos with empty job lists and checks object equality. Two
 * separate instances for blank GUID "B" are equal, while one for "C" is not; the casts pick the
 * Equals(object) overload.
 */
using System.Collections.Generic;
using SiCommonGUI.Controls.SelectionList.Stack;
using SiManagedCAMServerWrapper;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCCAMArchivedBlankInfoViewModelTests
    {
        [Fact]
        public void TwoViewModelsOfTheSameBlankAreEqualAsObjects()
        {
            var first = new SiCCAMArchivedBlankInfoViewModel(new SManagedCamBlankInfo { m_sBlankGUID = "B" }, new List<SManagedCamJobInfo>());
            var second = new SiCCAMArchivedBlankInfoViewModel(new SManagedCamBlankInfo { m_sBlankGUID = "B" }, new List<SManagedCamJobInfo>());
            var other = new SiCCAMArchivedBlankInfoViewModel(new SManagedCamBlankInfo { m_sBlankGUID = "C" }, new List<SManagedCamJobInfo>());

            Assert.True(first.Equals((object)second));
            Assert.False(first.Equals((object)other));
        }
    }
}
