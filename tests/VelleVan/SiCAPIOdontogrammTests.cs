/*
 * Checks that tooth numbers convert both ways between international two-digit numbers and American
 * numbers; a 0 on one side marks a number with no permanent tooth, so that pair is only converted
 * from its other side.
 */
using VelleVan;
using Xunit;

namespace Tests.VelleVanParts
{
    public class SiCAPIOdontogrammTests
    {
        [Theory]
        [InlineData(18, 1)]
        [InlineData(21, 9)]
        [InlineData(38, 17)]
        [InlineData(29, 0)]
        [InlineData(0, 33)]
        public void ConvertsBetweenInternationalAndAmerican(int international, int american)
        {
            // 0: the number on the other side names no permanent tooth.
            if (international != 0)
            {
                Assert.Equal(american, SiCAPIOdontogramm.InternationalToAmerican(international));
            }
            if (american != 0)
            {
                Assert.Equal(international, SiCAPIOdontogramm.AmericanToInternational(american));
            }
        }
    }
}
