using System;
using System.Collections.Generic;
using System.Threading;

namespace FenraNo.Base
{
    /// <summary>
    /// Queues commands and processes them one at a time, in the order they came, on the thread
    /// that created the queue (through its synchronization context; without one, on the thread
    /// that enqueues). A command enqueued while another is processed waits for its turn.
    /// </summary>
    public class SiCCommandQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private bool _processing;

        /// <summary>
        /// Raised for each command, in the order the commands were enqueued.
        /// </summary>
        public event EventHandler<SiCHandledEventArgs<T>> ProcessCommand;

        public void Enqueue(T data)
        {
            lock (_queue)
            {
                _queue.Enqueue(data);
            }
            if (_context != null)
            {
                _context.Post(state => ProcessQueue(), null);
            }
            else
            {
                ProcessQueue();
            }
        }

        private void ProcessQueue()
        {
            while (true)
            {
                T data;
                lock (_queue)
                {
                    if (_processing || _queue.Count == 0)
                    {
                        return;
                    }
                    _processing = true;
                    data = _queue.Dequeue();
                }
                try
                {
                    OnProcessCommand(new SiCHandledEventArgs<T>(data));
                }
                finally
                {
                    lock (_queue)
                    {
                        _processing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Processes one command: raises <see cref="ProcessCommand"/>.
        /// </summary>
        protected virtual void OnProcessCommand(SiCHandledEventArgs<T> args)
        {
            ProcessCommand?.Invoke(this, args);
        }
    }
}
