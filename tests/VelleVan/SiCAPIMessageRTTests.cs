/*
 * Runs round trips through the message layer by playing the native core with zeroed unmanaged
 * blocks laid out by hand. Incoming messages are sent by name through SiCMessageServer. They reach
 * the delegate registered on the handler the manager returns for that message type, and the test
 * checks them field by field. Answers written by Confirm, and messages posted toward the core, are
 * read back from raw memory. Each test registers before sending and unregisters in finally, so a
 * failed send leaves no delegate behind for the other tests in the shared collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SiMessageServer;
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVanParts
{
    /// <summary>
    /// Messages on the common record: the message base (48 bytes), then a pointer to the data
    /// record. The data records begin with the base data (vtable pointer, eMsgAction, the flags),
    /// so their own fields start at 24; a list is a pointer to its elements and their count.
    /// </summary>
    [Collection("SiMessageServer")]
    public class SiCAPIMessageRTTests
    {
        /// <summary>
        /// Allocates size bytes and zeroes them, so every field a test does not write reads as 0 or
        /// a null pointer.
        /// </summary>
        private static IntPtr Native(int size)
        {
            IntPtr p = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, p, size);
            return p;
        }

        [Fact]
        public void MessageBoxResetReachesTheDelegate()
        {
            IntPtr ids = Native(16);
            // Two string pointers, 8 bytes apart, form the id list that the record points to.
            Marshal.WriteIntPtr(ids, 0, Marshal.StringToHGlobalUni("box-1"));
            Marshal.WriteIntPtr(ids, 8, Marshal.StringToHGlobalUni("box-2"));
            IntPtr info = Native(40);
            // eMsgAction sits at 8, after the vtable pointer; the list pointer at 24 and its count
            // of 2 at 32 follow the base data.
            Marshal.WriteInt32(info, 8, 3);
            Marshal.WriteIntPtr(info, 24, ids);
            Marshal.WriteInt32(info, 32, 2);
            IntPtr message = Native(64);
            // The message base takes 48 bytes, so the data record pointer is placed right after
            // it.
            Marshal.WriteIntPtr(message, 48, info);
            SiSMessageBoxResetInfo received = null;
            SiCAPIMessageLogData logged = null;
            EventHandler<SiCAPIMessageLogData> log = (sender, e) => logged = e;
            // Logging must be on for the logger event to fire with the converted message; finally
            // switches it off again for the other tests.
            SiCAPIMessageLogger.IsMessageLoggingEnabled = true;
            SiCAPIMessageLogger.SiCAPILogMessageAvailable += log;
            SiCAPIMessageHandlerBase handler = SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIMessageBoxReset));
            handler.Register(new SiCAPIMessageHandler<SiSMessageBoxResetInfo>.MsgDelegate(data => received = data));
            try
            {
                Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIMessageBoxReset", message));
            }
            finally
            {
                handler.UnregisterAll();
                SiCAPIMessageLogger.SiCAPILogMessageAvailable -= log;
                SiCAPIMessageLogger.IsMessageLoggingEnabled = false;
            }

            Assert.Equal((SiEMessageAction)3, received.eMsgAction);
            Assert.Equal(new List<string> { "box-1", "box-2" }, received.m_idList);
            Assert.Equal("SiCAPIMessageGUIMessageBoxReset", logged.SourceObject);
            // The logger passes on the very object the delegate got, not a second conversion of
            // the record.
            Assert.Same(received, logged.Message);
        }

        [Fact]
        public void FileDialogAnswerIsWrittenBackIntoTheCoresRecord()
        {
            // SiSFileDialogData: m_bResult (bool?) at 7, m_aFileNames at 24, m_pData at 96, 104 bytes.
            IntPtr record = Native(104);
            // m_pData points back at the record itself, so the later Confirm writes its answer
            // into this same block.
            Marshal.WriteIntPtr(record, 96, record);
            IntPtr message = Native(64);
            Marshal.WriteIntPtr(message, 48, record);
            SiSFileDialogData received = null;
            SiCAPIMessageHandlerBase handler = SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIShowFileDialog));
            handler.Register(new SiCAPIMessageHandler<SiSFileDialogData>.MsgDelegate(data => received = data));
            try
            {
                Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIShowFileDialog", message));
            }
            finally
            {
                handler.UnregisterAll();
            }

            received.m_bResult = true;
            received.m_aFileNames = new List<string> { "C:/cases/case.zip" };
            // Confirm writes the edited managed answer into the native record named by its second
            // argument.
            SiCAPIMessageGUIShowFileDialog.Confirm(received, received.m_pData);

            // The nullable bool takes bytes 7 and 8; an answer set to true makes both of them 1.
            Assert.Equal(new byte[] { 1, 1 }, new[] { Marshal.ReadByte(record, 7), Marshal.ReadByte(record, 8) });
            // The file name count at 32 follows the list pointer at 24: one name.
            Assert.Equal(1, Marshal.ReadInt32(record, 32));
            // Two reads: the list pointer at 24, then the string pointer held by its first
            // element.
            Assert.Equal("C:/cases/case.zip", Marshal.PtrToStringUni(Marshal.ReadIntPtr(Marshal.ReadIntPtr(record, 24))));
        }

        [Fact]
        public void DerivedItemIsWrittenAsTheFieldsDeclaredType()
        {
            // The admin item is written as the SiSToolAidItemInfo that m_ToolAidItemInfo declares: its own
            // fields would run into the next field, m_ToothSelectorItemResponseInfo.
            SiSToolAidAdminItemInfo item = new SiSToolAidAdminItemInfo { m_sText = "Margin", m_iSelectedToolAidOptionIndex = 2, m_eCombinedType = SiERestorationTypeDesignModeCombination.CrownHigh, m_eDesignMode = EInterfaceRestorationDesignMode.eIRDM_Target, m_eRestorationType = EInterfaceRestorationType.Full };
            // 1 << 20 bytes, one megabyte, gives room for everything Confirm writes for the whole
            // record.
            IntPtr record = Native(1 << 20);
            // Confirm serializes a managed record into native memory, which gives the test a
            // record filled as the core would fill it.
            SiCAPIMessageWFASelectionListLevel2.Confirm(new SiSMessageWFASelectionListData { m_ToolAidItemInfo = item }, record);
            IntPtr message = Native(64);
            Marshal.WriteIntPtr(message, 48, record);
            SiSMessageWFASelectionListData received = null;
            // This handler is built directly with a null record rather than taken from the
            // manager, yet it still receives the send by name.
            SiCAPIMessageWFASelectionListLevel2 handler = new SiCAPIMessageWFASelectionListLevel2((SiSMessageWFASelectionListData)null);
            handler.Register(new SiCAPIMessageHandler<SiSMessageWFASelectionListData>.MsgDelegate(data => received = data));
            try
            {
                Assert.True(SiCMessageServer.Send("SiCAPIMessageWFASelectionListLevel2", message));
            }
            finally
            {
                handler.UnregisterAll();
            }

            Assert.Equal("Margin", received.m_ToolAidItemInfo.m_sText);
            Assert.Equal(2, received.m_ToolAidItemInfo.m_iSelectedToolAidOptionIndex);
            // The three zeros show that writing the item left the field after it untouched.
            SiSToothSelectorItemResponseInfo next = received.m_ToothSelectorItemResponseInfo;
            Assert.Equal(new[] { 0, 0, 0 }, new[] { (int)next.m_eResponseType, next.m_nStartTooth, next.m_nStopTooth });
        }

        [Fact]
        public void PostedCaseImportReachesTheCore()
        {
            // Post queues the message toward the core; TryTake removes it from the server so the
            // test can inspect it.
            new SiCAPIMessageWorkflowActionCaseImportLevel2("C:/cases/case.zip").Post();

            Assert.True(SiCMessageServer.TryTake(out string messageType, out IntPtr message));
            Assert.Equal("SiCAPIMessageWorkflowActionCaseImportLevel2", messageType);
            // The data record follows the 48-byte base, and the path string pointer is its first
            // own field, at 24.
            IntPtr data = Marshal.ReadIntPtr(message, 48);
            Assert.Equal("C:/cases/case.zip", Marshal.PtrToStringUni(Marshal.ReadIntPtr(data, 24)));
        }

        [Fact]
        public void DialogQueryGetsTheAnswerOfTheRegisteredCallback()
        {
            IntPtr info = Native(512);
            IntPtr query = Native(72);
            // The query's data pointer sits after the 48-byte base; its answer slot follows at 56.
            Marshal.WriteIntPtr(query, 48, info);
            // The callback answers 7 whatever data it gets, so 7 must appear in the query's answer
            // slot.
            SiCAPIDialogManager.Instance.RegisterProxyCallback(data => 7);
            try
            {
                Assert.True(SiCMessageServer.Send("SiCAPIDialogManager", query));
            }
            finally
            {
                SiCAPIDialogManager.Instance.UnregisterAll();
            }

            Assert.Equal(7, Marshal.ReadInt32(query, 56));
        }
    }
}
