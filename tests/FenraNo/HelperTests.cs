/*
 * Runs SiCAbortableWorker, which repeats its work in the background, until the work has run at
 * least three times, then cancels it and checks that it stops.
 */
using System.Threading;
using FenraNo.Helper;
using Xunit;

namespace Tests.FenraNo
{
    public class HelperTests
    {
        [Fact]
        public void AbortableWorkerRepeatsItsWorkUntilCancelled()
        {
            int runs = 0;
            using (var worker = new SiCAbortableWorker("Test", 10) { WorkerSupportsCancellation = true })
            {
                worker.DoWork += (s, e) => Interlocked.Increment(ref runs);
                worker.RunWorkerAsync();
                SpinWait.SpinUntil(() => Volatile.Read(ref runs) >= 3, 5000);

                worker.CancelAsync();

                Assert.True(worker.ResetEvent.WaitOne(5000));
                int stopped = Volatile.Read(ref runs);
                // The pause gives a loop that was still running time to run again. An unchanged
                // count shows the work stopped once ResetEvent was set.
                Thread.Sleep(50);
                Assert.True(stopped >= 3);
                Assert.Equal(stopped, Volatile.Read(ref runs));
            }
        }
    }
}
