using System;

namespace FenraNo
{
    /// <summary>
    /// Event data that carries one value.
    /// </summary>
    public class SiCEventArgs<T> : EventArgs
    {
        public SiCEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
