using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVanParts
{
    public class SiCAPIWorkflowMessageTests
    {
        [Fact]
        public void MessagesOfTheSameActionAreEqual()
        {
            SiCAPIMessageWorkflowActionLevel1 save = new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.eWFA_1_SAVE);

            Assert.Equal(save, new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.eWFA_1_SAVE));
            Assert.Equal(save.GetHashCode(), new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.eWFA_1_SAVE).GetHashCode());
            Assert.NotEqual(save, new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.eWFA_1_QUIT_REQUEST));
        }
    }
}
