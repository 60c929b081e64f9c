/*
 * Counts events between render passes and turns the count into a rate snapshot for display.
 * Increment runs under the group's shared lock. CalcSnapShot scales and clears the count.
 * OnSnapShot then raises NewSnapShot on request, and raises a change for all properties only when
 * the snapshot value changed. Init from the base class must run first, because Increment locks on
 * the object that Init supplies.
 */
using System;

namespace FenraNo.Diagnostics
{
    /// <summary>
    ///     Counts up instances and then calculates a snap shot during each render pass.
    /// </summary>
    public class SiCEventCounter : SiCSampleCollection
    {
        private int _count;

        private double _oldSnapShot;
        private double _snapShot;

        public void Increment()
        {
            lock (LockObject)
            {
                _count++;
            }
        }

        /// <summary>
        /// Mutates and returns the same instance, so counter++ leaves the variable pointing at this
        /// counter.
        /// </summary>
        public static SiCEventCounter operator ++(SiCEventCounter counter)
        {
            counter.Increment();
            return counter;
        }

        /// <summary>
        /// Example: 30 increments with a timeFactor of 2 give a snapshot of 60, and the count
        /// restarts at zero for the next pass.
        /// </summary>
        internal override void CalcSnapShot(double timeFactor)
        {
            _snapShot = _count * timeFactor;
            _count = 0;
        }


        public double SnapShot => _snapShot;

        internal override void OnSnapShot(bool fireNewSnapshot)
        {
            if (fireNewSnapshot && NewSnapShot != null)
            {
                NewSnapShot(this, new SiCEventArgs<double>(_snapShot));
            }

            // Comparing with the last published value keeps bound views from being refreshed when
            // the rate has not changed.
            if (_oldSnapShot != _snapShot)
            {
                _oldSnapShot = _snapShot;
                OnAllPropertyChanged();
            }
        }

        public event EventHandler<SiCEventArgs<double>> NewSnapShot;

        internal override void Close()
        {
            base.Close();
            NewSnapShot = null;
        }

        internal override void Reset()
        {
            _count = 0;
            _snapShot = 0;
        }

        public override string ToString()
        {
            return Name + "=" + _snapShot;
        }
    }
}
