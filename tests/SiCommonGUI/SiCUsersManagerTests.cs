/*
 * Builds native message memory by hand and sends it to SiCUsersManager through SiCMessageServer as
 * a users-management message. It then runs the logout command and reads the message that the
 * command posts. The test checks the GUID and enabled flag taken from the sent data, and the
 * logout action type in the posted data.
 */
using System;
using System.Runtime.InteropServices;
using SiCommonGUI.Managers;
using SiMessageServer;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    [Collection("SiMessageServer")]
    public class SiCUsersManagerTests
    {
        [Fact]
        public void CoreMessageSetsTheUserAndLogoutIsPostedToTheCore()
        {
            // SiSUsersManagementInfo: isEnabled (bool?) at 12, m_sGuid at 24, m_eActionType at 32, 88 bytes.
            IntPtr info = Marshal.AllocHGlobal(88);
            // Both blocks are zeroed first, so every field not written below reads as zero or
            // null.
            Marshal.Copy(new byte[88], 0, info, 88);
            // Both bytes written here are 1, and the test expects IsEnabled to come out true.
            Marshal.WriteInt16(info, 12, 0x0101);
            Marshal.WriteIntPtr(info, 24, Marshal.StringToHGlobalUni("user-guid"));
            Marshal.WriteInt32(info, 32, (int)SiEActionType.eAT_SwitchUser);
            IntPtr message = Marshal.AllocHGlobal(72);
            Marshal.Copy(new byte[72], 0, message, 72);
            Marshal.WriteIntPtr(message, 48, info);
            SiCUsersManager users = SiCUsersManager.Instance;

            Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIUsersManagement", message));
            users.LogoutCommand.Execute(null);
            bool taken = SiCMessageServer.TryTake(out string messageType, out IntPtr posted);

            Assert.Equal("user-guid", users.Guid);
            Assert.True(users.IsEnabled);
            Assert.True(taken);
            Assert.Equal("SiCAPIMessageWFAUsersManagement", messageType);
            Assert.Equal((int)SiEActionType.eAT_Logout, Marshal.ReadInt32(Marshal.ReadIntPtr(posted, 48), 32));
        }
    }
}
