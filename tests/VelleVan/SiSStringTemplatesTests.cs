using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVanParts
{
    /// <summary>
    /// The "not sent" markers: an update that carries them leaves the receiver's value alone.
    /// </summary>
    public class SiSStringTemplatesTests
    {
        [Fact]
        public void OnlyTheIgnoreMarkerIsIgnored()
        {
            Assert.True(SiSStringTemplates.GetIgnore().IsIgnore());
            Assert.False(SiSStringTemplates.IsIgnore(""));
            Assert.False(SiSStringTemplates.IsIgnore(null));
        }
    }
}
