using System;
using System.Runtime.InteropServices;
using SiMessageServer;
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVanParts
{
    [Collection("SiMessageServer")]
    public class SiCAPIWorkflowMessageTests
    {
        [Fact]
        public void QuitRequestReachesTheCore()
        {
            SiCAPIMessageManager.Instance.Send(new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.eWFA_1_QUIT_REQUEST));

            Assert.True(SiCMessageServer.TryTake(out string messageType, out IntPtr message));
            Assert.Equal("SiCAPIMessageWorkflowActionLevel1", messageType);
            IntPtr data = Marshal.ReadIntPtr(message, 48);
            Assert.Equal((int)EWorkflowMessageMapLevel1.eWFA_1_QUIT_REQUEST, Marshal.ReadInt32(data, 20));
        }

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
