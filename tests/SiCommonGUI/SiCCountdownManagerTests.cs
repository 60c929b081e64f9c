/*
 * Drives SiCCountdownManager the way the native core does, by sending raw countdown messages to
 * the callback registered for "SiCAPIMessageGUICountdown". A Create gives its ID to a free control
 * of the matching target, later messages find that control by ID, and a Delete stops it and frees
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SiCommonGUI.Controls.Acquire;
using SiCommonGUI.Managers;
using SiMessageServer;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    /// <summary>
    /// The message server's callback table and the manager are static and shared, so tests in this
    /// collection run one after another.
    /// </summary>
    [Collection("SiMessageServer")]
    public class SiCCountdownManagerTests
    {
        /// <summary>
        /// Fake control that records each call as text, so a test can compare the exact sequence of
        /// shows, starts and stops it received.
        /// </summary>
        private class Countdown : SiICountdownControl
        {
            public readonly List<string> Calls = new List<string>();

            public bool IsEnabled { get; set; }
            /// <summary>
            /// Defaults to the target that Send writes into every message, so a fresh fake is one
            /// that a Create can take.
            /// </summary>
            public SiEGUICountdownTarget CurrentGUICountdownTarget { get; set; } = SiEGUICountdownTarget.Acq3DScene;
            public string ID { get; set; }

            public void ShowCountdown(int seconds) => Calls.Add("show " + seconds);
            public void Start() => Calls.Add("start");
            public void Restart() => Calls.Add("restart");
            public void Stop() => Calls.Add("stop");
        }

        // SiSMessageGUICountdownData: eMsgAction at 8, m_eAction at 20, m_eCountdownTarget at 24,
        // m_iCountdownTime at 28, m_sID at 32, 40 bytes.
        private static void Send(SiEMessageAction messageAction, SiECountdownAction action, int seconds, string id)
        {
            IntPtr data = Marshal.AllocHGlobal(40);
            // AllocHGlobal leaves memory uninitialised, so both blocks are zeroed before the
            // fields are written.
            Marshal.Copy(new byte[40], 0, data, 40);
            Marshal.WriteInt32(data, 8, (int)messageAction);
            Marshal.WriteInt32(data, 20, (int)action);
            Marshal.WriteInt32(data, 24, (int)SiECountdownTarget.Acq3DScene);
            Marshal.WriteInt32(data, 28, seconds);
            // The ID goes in as a pointer to a UTF-16 string in unmanaged memory.
            Marshal.WriteIntPtr(data, 32, Marshal.StringToHGlobalUni(id));
            IntPtr message = Marshal.AllocHGlobal(64);
            Marshal.Copy(new byte[64], 0, message, 64);
            // The message carries the pointer to the countdown data at offset 48. Assert.True
            // fails the test when no callback is registered for the type.
            Marshal.WriteIntPtr(message, 48, data);
            Assert.True(SiCMessageServer.Send("SiCAPIMessageGUICountdown", message));
        }

        [Fact]
        public void CreateTakesAControlWithoutIdAndLaterMessagesFindItByTheId()
        {
            Countdown first = new Countdown(), second = new Countdown();
            SiCCountdownManager.Instance.RegisterCountdownControl(first);
            SiCCountdownManager.Instance.RegisterCountdownControl(second);
            try
            {
                // Both controls start free: the earlier registered one is expected to take "a" and
                // show 30, the other to take "b" and show 20, and the Update to reach "a" by its
                // ID.
                Send(SiEMessageAction.eMA_Create, SiECountdownAction.eCA_Inital, 30, "a");
                Send(SiEMessageAction.eMA_Create, SiECountdownAction.eCA_Inital, 20, "b");
                Send(SiEMessageAction.eMA_Update, SiECountdownAction.eCA_Start, 0, "a");
            }
            finally
            {
                // Unregistering in finally keeps these fakes out of the singleton even when an
                // assertion inside Send fails.
                SiCCountdownManager.Instance.UnregisterCountdownControl(first);
                SiCCountdownManager.Instance.UnregisterCountdownControl(second);
            }

            Assert.Equal("a", first.ID);
            Assert.Equal(new[] { "show 30", "start" }, first.Calls);
            Assert.Equal("b", second.ID);
            Assert.Equal(new[] { "show 20" }, second.Calls);
        }

        [Fact]
        public void CreateLeavesAControlWithoutIdOfAnotherTargetAlone()
        {
            // This control has no ID, but its Default target must make a Create aimed at
            // Acq3DScene skip it.
            Countdown other = new Countdown { CurrentGUICountdownTarget = SiEGUICountdownTarget.Default };
            Countdown own = new Countdown();
            SiCCountdownManager.Instance.RegisterCountdownControl(other);
            SiCCountdownManager.Instance.RegisterCountdownControl(own);
            try
            {
                Send(SiEMessageAction.eMA_Create, SiECountdownAction.eCA_Inital, 30, "a");
            }
            finally
            {
                SiCCountdownManager.Instance.UnregisterCountdownControl(other);
                SiCCountdownManager.Instance.UnregisterCountdownControl(own);
            }

            Assert.Null(other.ID);
            Assert.Empty(other.Calls);
            Assert.Equal("a", own.ID);
            Assert.Equal(new[] { "show 30" }, own.Calls);
        }

        [Fact]
        public void DeleteStopsTheControlAndFreesItForTheNextCreate()
        {
            Countdown countdown = new Countdown();
            SiCCountdownManager.Instance.RegisterCountdownControl(countdown);
            try
            {
                // Expected trace: show 30 for "a", stop on the Delete, then the freed control
                // takes "b" and shows 20.
                Send(SiEMessageAction.eMA_Create, SiECountdownAction.eCA_Inital, 30, "a");
                Send(SiEMessageAction.eMA_Delete, SiECountdownAction.eCA_Delete, 0, "a");
                Send(SiEMessageAction.eMA_Create, SiECountdownAction.eCA_Inital, 20, "b");
            }
            finally
            {
                SiCCountdownManager.Instance.UnregisterCountdownControl(countdown);
            }

            Assert.Equal("b", countdown.ID);
            Assert.Equal(new[] { "show 30", "stop", "show 20" }, countdown.Calls);
        }
    }
}
