using System.ComponentModel;
using System.Threading;

namespace FenraNo.Helper
{
    /// <summary>
    /// A background worker that runs its work again and again, waiting the given interval between
    /// runs, until it is cancelled. <see cref="ResetEvent"/> is set once it stopped.
    /// </summary>
    public class SiCAbortableWorker : BackgroundWorker
    {
        public SiCAbortableWorker(string name, int intervalMsec)
        {
            Name = name;
            IntervalMsec = intervalMsec;
        }

        public string Name { get; private set; }

        public int IntervalMsec { get; private set; }

        /// <summary>
        /// Set when the worker stopped.
        /// </summary>
        public ManualResetEvent ResetEvent { get; } = new ManualResetEvent(false);

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            ResetEvent.Reset();
            try
            {
                while (!CancellationPending)
                {
                    base.OnDoWork(e);
                    Thread.Sleep(IntervalMsec);
                }
                e.Cancel = true;
            }
            finally
            {
                ResetEvent.Set();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResetEvent.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
