using System.Collections.Generic;
using System.Threading;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using Xunit;

namespace Tests.FenraNo
{
    public class CommandsTests
    {
        private class RecordingContext : SynchronizationContext
        {
            public readonly List<SendOrPostCallback> Posted = new List<SendOrPostCallback>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Posted.Add(d);
            }
        }

        [Fact]
        public void CommandQueueRunsItsCommandsInOrderAndOneAtATime()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var queue = new SiCCommandQueue<int>();
            var processed = new List<string>();
            queue.ProcessCommand += (s, e) =>
            {
                processed.Add("start " + e.Data);
                if (e.Data == 1)
                {
                    queue.Enqueue(3);
                }
                processed.Add("end " + e.Data);
            };

            queue.Enqueue(1);
            queue.Enqueue(2);

            Assert.Equal(new[] { "start 1", "end 1", "start 3", "end 3", "start 2", "end 2" }, processed);
        }

        [Fact]
        public void CommandQueueProcessesThroughTheContextItWasCreatedOn()
        {
            var context = new RecordingContext();
            SynchronizationContext.SetSynchronizationContext(context);
            var queue = new SiCCommandQueue<string>();
            SynchronizationContext.SetSynchronizationContext(null);
            var processed = new List<string>();
            queue.ProcessCommand += (s, e) => processed.Add(e.Data);

            queue.Enqueue("a");
            queue.Enqueue("b");
            Assert.Empty(processed);

            context.Posted.ForEach(callback => callback(null));
            Assert.Equal(new[] { "a", "b" }, processed);
        }
    }
}
