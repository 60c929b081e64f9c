/*
 * Tests the message layer with messages laid out as the core lays them out. Typed delegates
 * receive converted incoming messages, posted messages can be taken from SiCMessageServer and
 * read, and registration and removal follow delegate equality. Receive is the shared path: it gets
 * the handler for a message type, registers a delegate that stores the result, sends the message
 * under the type's name and unregisters in finally. Native memory is zeroed first, so string
 * fields that are never written read back as null.
 */
using System;
using System.Runtime.InteropServices;
using SiMessageServer;
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVanParts
{
    /// <summary>
    /// The tests play the core: they write and read the native messages as the core lays them out
    /// (message base of 48 bytes, then the data; each data record begins with its vtable pointer).
    /// </summary>
    [Collection("SiMessageServer")]
    public class SiCAPIMessageTests
    {
        private static IntPtr Native(int size)
        {
            IntPtr p = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, p, size);
            return p;
        }

        /// <summary>
        /// Stores a pointer to a new unmanaged UTF-16 copy of text at offset, the way the core
        /// stores string fields.
        /// </summary>
        private static void PutString(IntPtr p, int offset, string text)
        {
            Marshal.WriteIntPtr(p, offset, Marshal.StringToHGlobalUni(text));
        }

        private static string GetString(IntPtr p, int offset)
        {
            return Marshal.PtrToStringUni(Marshal.ReadIntPtr(p, offset));
        }

        /// <summary>
        /// The message is sent under the class name of messageType, so the handler's type and the
        /// message name must match.
        /// </summary>
        private static T Receive<T>(Type messageType, IntPtr message)
        {
            T received = default(T);
            SiCAPIMessageHandlerBase handler = SiCAPIMessageManager.Instance.GetHandler(messageType);
            handler.Register(new SiCAPIMessageHandler<T>.MsgDelegate(data => received = data));
            try
            {
                Assert.True(SiCMessageServer.Send(messageType.Name, message));
            }
            finally
            {
                handler.UnregisterAll();
            }
            return received;
        }

        [Fact]
        public void ShowSurveyMessageReachesTheDelegate()
        {
            IntPtr message = Native(112);
            // Each offset is the 48-byte base plus the field offset; nothing is written at 48 +
            // 32, so m_sFileToUpload must come back null.
            PutString(message, 48 + 24, "https://survey.local/1");
            PutString(message, 48 + 40, "sent");
            // A single 16-bit write sets two adjacent bytes to 1, from which m_tUploadCompleted
            // must read true.
            Marshal.WriteInt16(message, 48 + 48, 0x0101);

            SiSSurveyData data = Receive<SiSSurveyData>(typeof(SiCAPIMessageGUIShowSurvey), message);

            Assert.Equal("https://survey.local/1", data.m_sUrlToSurvey);
            Assert.Null(data.m_sFileToUpload);
            Assert.Equal("sent", data.m_sResult);
            Assert.True(data.m_tUploadCompleted);
        }

        [Fact]
        public void PortalDateTimeMessageReachesTheDelegate()
        {
            IntPtr message = Native(104);
            PutString(message, 48 + 16, "client-7");
            int[] dateTime = { 2024, 2, 29, 23, 59, 58 };
            for (int i = 0; i < dateTime.Length; i++)
            {
                // Six int fields lie 4 bytes apart from 48 + 24, so year lands at 72 and second at
                // 92.
                Marshal.WriteInt32(message, 48 + 24 + 4 * i, dateTime[i]);
            }

            SiSMessageGUIPortalDateTimeData data = Receive<SiSMessageGUIPortalDateTimeData>(typeof(SiCAPIMessageGUIPortalDateTimeLevel2), message);

            Assert.Equal("client-7", data.sPortalClientId);
            SiSPortalComDateTimeInfo info = data.m_infoDateTime;
            Assert.Equal(dateTime, new[] { info.m_iYear, info.m_iMonth, info.m_iDay, info.m_iHour, info.m_iMinute, info.m_iSecond });
        }

        [Fact]
        public void PostedShowSurveyReachesTheCore()
        {
            SiSSurveyData data = new SiSSurveyData { m_sFileToUpload = "C:/scan.zip", m_tUploadCompleted = false, isVisible = true };

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAShowSurvey(data));

            Assert.True(SiCMessageServer.TryTake(out string messageType, out IntPtr message));
            Assert.Equal("SiCAPIMessageWFAShowSurvey", messageType);
            // 0x0101 means the bytes at 48 + 16 and 48 + 17 are both 1.
            Assert.Equal(0x0101, Marshal.ReadInt16(message, 48 + 16));
            // m_sUrlToSurvey was never set, so its pointer stays null; the file name follows at 48
            // + 32.
            Assert.Null(GetString(message, 48 + 24));
            Assert.Equal("C:/scan.zip", GetString(message, 48 + 32));
            // Here only the low byte is 1, whereas the receive test wrote 0x0101 at this offset
            // for a completed upload.
            Assert.Equal(0x0001, Marshal.ReadInt16(message, 48 + 48));
        }

        private class Receiver
        {
            public int Calls;

            public void Take(SiSSurveyData data)
            {
                Calls++;
            }
        }

        [Fact]
        public void EveryReceiverOfATypeGetsItsMessagesUntilRemoved()
        {
            Receiver first = new Receiver(), second = new Receiver();
            SiCAPIMessageHandlerBase handler = SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShowSurvey));
            Assert.True(handler.Register(new SiCAPIMessageHandler<SiSSurveyData>.MsgDelegate(first.Take)));
            // A bare method group is accepted as well; Register returns true for each new
            // delegate.
            Assert.True(handler.Register(second.Take));

            Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIShowSurvey", Native(112)));
            // A new delegate over the same target and method removes the first registration,
            // because delegates compare by target and method.
            handler.Unregister(new SiCAPIMessageHandler<SiSSurveyData>.MsgDelegate(first.Take));
            Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIShowSurvey", Native(112)));
            handler.Unregister(second.Take);

            Assert.Equal(1, first.Calls);
            Assert.Equal(2, second.Calls);
            // With no delegate left, Send returns false.
            Assert.False(SiCMessageServer.Send("SiCAPIMessageGUIShowSurvey", Native(112)));
        }

        [Fact]
        public void DelegateErrorStaysOnTheGuiSide()
        {
            int calls = 0;
            SiCAPIMessageHandlerBase handler = SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShowSurvey));
            // The throwing delegate still counts its call, and Send returns true, so the exception
            // never reaches the sender.
            handler.Register(new SiCAPIMessageHandler<SiSSurveyData>.MsgDelegate(data => { calls++; throw new InvalidOperationException(); }));
            try
            {
                Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIShowSurvey", Native(112)));
            }
            finally
            {
                handler.UnregisterAll();
            }

            Assert.Equal(1, calls);
        }
    }
}
