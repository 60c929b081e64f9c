using System;
using SiCommonGUI.Managers;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCApplicationInformationManagerTests
    {
        [Fact]
        public void TheProductThatTheStartSetsIsCerecOrtho()
        {
            SiCApplicationInformationManager.Instance.Product = EProduct.SiCerecOrthoGUI;

            Assert.True(SiCApplicationInformationManager.Instance.IsCerecOrtho);
        }

        [Fact]
        public void NoRegionYetStaysUndefinedForTheMainWindowWhileAnUnknownRegionThrows()
        {
            // What SiCCommonApp sets when the launcher saved no region.
            SiCApplicationInformationManager.Instance.RegionCountryID = 0;

            Assert.Equal(0, SiCApplicationInformationManager.Instance.RegionCountryID);
            Assert.Throws<FormatException>(() => SiCApplicationInformationManager.Instance.RegionCountryID = 999);
        }
    }
}
