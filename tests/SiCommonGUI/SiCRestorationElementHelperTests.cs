using SiCommonGUI.Helpers;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCRestorationElementHelperTests
    {
        [Fact]
        public void OnlyTheGroupIdSeparatorMarksASeparatorElement()
        {
            Assert.True(SiCRestorationElementHelper.IsSeparatorElement(SiSStringTemplates.GetGroupIdSeparator()));
            Assert.False(SiCRestorationElementHelper.IsSeparatorElement("RE_1|RE_2"));
            Assert.False(SiCRestorationElementHelper.IsSeparatorElement(null));
        }
    }
}
