using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Counters that share one lock and are sampled together, once per render pass after
    /// <see cref="Start"/>.
    /// </summary>
    public class SiCEventCounterGroup
    {
        private readonly List<SiCSampleCollection> _collections = new List<SiCSampleCollection>();
        private readonly Stopwatch _stopwatch = new Stopwatch();

        public object LockObject { get; } = new object();

        /// <summary>
        /// Adds <paramref name="collection"/> to the group under <paramref name="name"/>.
        /// </summary>
        public T Add<T>(T collection, string name) where T : SiCSampleCollection
        {
            collection.Init(this, name);
            lock (LockObject)
            {
                _collections.Add(collection);
            }
            return collection;
        }

        /// <summary>
        /// Takes the snapshot of every counter; <paramref name="timeFactor"/> is one second divided
        /// by the time since the last snapshot, so the snapshots are rates per second.
        /// </summary>
        public void SnapShot(double timeFactor)
        {
            SiCSampleCollection[] collections;
            lock (LockObject)
            {
                collections = _collections.ToArray();
                foreach (SiCSampleCollection collection in collections)
                {
                    collection.CalcSnapShot(timeFactor);
                }
            }
            foreach (SiCSampleCollection collection in collections)
            {
                collection.OnSnapShot(true);
            }
        }

        public void Reset()
        {
            lock (LockObject)
            {
                _collections.ForEach(c => c.Reset());
            }
        }

        /// <summary>
        /// Stops the sampling and closes every counter.
        /// </summary>
        public void Close()
        {
            Stop();
            lock (LockObject)
            {
                _collections.ForEach(c => c.Close());
                _collections.Clear();
            }
        }

        public void Start()
        {
            _stopwatch.Restart();
            CompositionTarget.Rendering += OnRendering;
        }

        public void Stop()
        {
            CompositionTarget.Rendering -= OnRendering;
        }

        private void OnRendering(object sender, EventArgs e)
        {
            double seconds = _stopwatch.Elapsed.TotalSeconds;
            _stopwatch.Restart();
            if (seconds > 0)
            {
                SnapShot(1 / seconds);
            }
        }
    }
}
