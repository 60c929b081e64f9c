using VelleVan;
using Xunit;

namespace Tests.VelleVanParts
{
    public class SiCAPIOdontogrammTests
    {
        [Theory]
        [InlineData(18, 1)]
        [InlineData(11, 8)]
        [InlineData(21, 9)]
        [InlineData(28, 16)]
        [InlineData(38, 17)]
        [InlineData(31, 24)]
        [InlineData(41, 25)]
        [InlineData(48, 32)]
        public void ConvertsBetweenInternationalAndAmerican(int international, int american)
        {
            Assert.Equal(american, SiCAPIOdontogramm.InternationalToAmerican(international));
            Assert.Equal(international, SiCAPIOdontogramm.AmericanToInternational(american));
        }

        [Fact]
        public void NumberOfNoPermanentToothGivesZero()
        {
            Assert.Equal(0, SiCAPIOdontogramm.InternationalToAmerican(19));
            Assert.Equal(0, SiCAPIOdontogramm.AmericanToInternational(33));
        }
    }
}
