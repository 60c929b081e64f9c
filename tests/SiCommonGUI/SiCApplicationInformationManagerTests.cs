using System;
using SiCommonGUI.Managers;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCApplicationInformationManagerTests
    {
        [Fact]
        public void RegionCodeStoredAtFirstStartIsTakenNoRegionYetStaysAndAnUnknownOneIsRefused()
        {
            SiCApplicationInformationManager info = SiCApplicationInformationManager.Instance;

            // Austria, "040", as the first-start dialog stores it: int.Parse of its numeric code.
            info.ForceSetRegionCountryID(40);
            Assert.Equal(40, info.RegionCountryID);

            // What SiCCommonApp sets when the launcher saved no region.
            info.RegionCountryID = 0;
            Assert.Equal(0, info.RegionCountryID);

            Assert.Throws<FormatException>(() => info.ForceSetRegionCountryID(999));
        }
    }
}
