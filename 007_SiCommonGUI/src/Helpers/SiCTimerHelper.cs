using System;
using System.Collections.Generic;
using System.Linq;
using VelleVan.Consts;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Holds one entry per lock-interface request and tells how long to wait before the wait cursor
    /// shows. The list is static, so all callers share it.
    /// </summary>
    public class SiCDelayTimeHelper
    {
        private static List<SiCDelayTimeData> _delayTimeData = new List<SiCDelayTimeData>();

        #region Methods
        /// <summary>
        /// Add delay time data
        /// </summary>
        /// <param name="data">The delay time infos</param>
        public static void AddLockInterfaceData(SiSLockInterfaceData data)
        {
            // StartWaitCursor is an absolute time in milliseconds: now plus the delay. With a
            // delay of 500 at time T, it is T + 500.
            _delayTimeData.Add(new SiCDelayTimeData {
                ThreadId = data.uiThreadID,
                DelayTime = data.cursorDelayTime,
                StartWaitCursor = new TimeSpan(DateTime.Now.Ticks).TotalMilliseconds + data.cursorDelayTime});
        }

        /// <summary>
        /// Remove all Delay Time Data with thread ID
        /// </summary>
        /// <param name="threadId">Thread ID</param>
        /// <returns>Number of time data still in the list</returns>
        public static int RemoveDelayTimeDataWithTime(uint threadId)
        {
            // Searching from the end removes the most recently added entry for that thread, and
            // only one entry per call.
            for (int index = _delayTimeData.Count - 1; index >= 0; index--)
            {
                if (_delayTimeData[index].ThreadId == threadId)
                {
                    _delayTimeData.RemoveAt(index);
                    break;
                }
            }

            // A count of 0 tells the caller that no request is pending.
            return _delayTimeData.Count;
        }

        /// <summary>
        /// Calculate the delay time with the smallest value in the list
        /// </summary>
        /// <returns>Calculated delay time</returns>
        public static double DelayTime()
        {
            // The earliest start among all entries decides. Min throws on an empty list, so call
            // this only while entries exist.
            double startWaitingCursorTime = _delayTimeData.Min(c => c.StartWaitCursor);

            if (new TimeSpan(DateTime.Now.Ticks).TotalMilliseconds > startWaitingCursorTime)
            {
                return 0;
            }

            // With a start of T + 500 and now at T + 200, 300 ms remain.
            return startWaitingCursorTime - new TimeSpan(DateTime.Now.Ticks).TotalMilliseconds;
        }

        /// <summary>
        /// Clear all delay time data (only for test, never in production)
        /// </summary>
        public static void ClearDelayTimeData()
        {
            _delayTimeData.Clear();
        }
        #endregion
    }

    public class SiCDelayTimeData
    {
        public uint ThreadId { get; set; }

        public int DelayTime { get; set; }

        public double StartWaitCursor { get; set; }
    }
}
