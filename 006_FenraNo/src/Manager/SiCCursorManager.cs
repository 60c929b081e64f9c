using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using VelleVan.Consts;

namespace FenraNo.Manager
{
    /// <summary>
    /// Sets the cursor of the whole program (e.g. the wait cursor), at once or after the delay a
    /// lock request asks for; the cursor can be suspended while a dialog is open.
    /// </summary>
    public static class SiCCursorManager
    {
        /// <summary>
        /// Called with true when the wait cursor is shown and with false when it goes.
        /// </summary>
        public delegate void dNotifyCursorChanged(bool bShowCursor);

        private static readonly List<KeyValuePair<uint, DateTime>> _delayTimeData = new List<KeyValuePair<uint, DateTime>>();
        private static Cursor _cursor;
        private static int _disableCount;

        /// <summary>
        /// Told when the wait cursor is shown or goes.
        /// </summary>
        public static event dNotifyCursorChanged NotifyCursorChanged_Wait;

        /// <summary>
        /// The timer that shows a delayed cursor; null while no cursor waits.
        /// </summary>
        public static DispatcherTimer Timer { get; private set; }

        /// <summary>
        /// Shows <paramref name="cursor"/>: at once when <paramref name="immediately"/> is set or
        /// the request asks for no delay, else once the shortest pending delay has passed.
        /// </summary>
        public static void OverrideCursor(Cursor cursor, bool immediately, SiSLockInterfaceData data)
        {
            _cursor = cursor;
            if (immediately || data == null || data.cursorDelayTime <= 0)
            {
                Apply();
                return;
            }
            _delayTimeData.Add(new KeyValuePair<uint, DateTime>(data.uiThreadID, DateTime.Now.AddMilliseconds(data.cursorDelayTime)));
            TimeSpan wait = _delayTimeData.Min(entry => entry.Value) - DateTime.Now;
            StopTimer();
            Timer = new DispatcherTimer { Interval = wait > TimeSpan.Zero ? wait : TimeSpan.Zero };
            Timer.Tick += (sender, e) =>
            {
                StopTimer();
                Apply();
            };
            Timer.Start();
        }

        /// <summary>
        /// Drops the last delayed request of the thread <paramref name="threadId"/>. Returns true
        /// when no delayed request is left; the timer then stops.
        /// </summary>
        public static bool RemoveDelayTimeData(uint threadId)
        {
            int index = _delayTimeData.FindLastIndex(entry => entry.Key == threadId);
            if (index >= 0)
            {
                _delayTimeData.RemoveAt(index);
            }
            if (_delayTimeData.Count > 0)
            {
                return false;
            }
            StopTimer();
            return true;
        }

        public static void StopTimer()
        {
            Timer?.Stop();
            Timer = null;
        }

        /// <summary>
        /// Takes the cursor back to the normal one and ends any suspension;
        /// <paramref name="notify"/> tells the listeners.
        /// </summary>
        public static void RestoreOverrideCursor(bool notify = true)
        {
            StopTimer();
            _delayTimeData.Clear();
            bool wasWait = _cursor == Cursors.Wait;
            _cursor = null;
            _disableCount = 0;
            Mouse.OverrideCursor = null;
            if (notify && wasWait)
            {
                NotifyCursorChanged_Wait?.Invoke(false);
            }
        }

        /// <summary>
        /// Suspends the program's cursor until the returned object is disposed.
        /// </summary>
        public static IDisposable DisableOverrideCursor()
        {
            _disableCount++;
            Mouse.OverrideCursor = null;
            return new Suspension();
        }

        private static void Apply()
        {
            if (_disableCount == 0)
            {
                Mouse.OverrideCursor = _cursor;
            }
            if (_cursor == Cursors.Wait)
            {
                NotifyCursorChanged_Wait?.Invoke(true);
            }
        }

        private class Suspension : IDisposable
        {
            private bool _disposed;

            public void Dispose()
            {
                if (!_disposed && _disableCount > 0)
                {
                    _disposed = true;
                    _disableCount--;
                    if (_disableCount == 0)
                    {
                        Mouse.OverrideCursor = _cursor;
                    }
                }
            }
        }
    }
}
