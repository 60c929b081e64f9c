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

        /// <summary>
        /// The carried value, as the handlers of the program name it.
        /// </summary>
        public T Data => Value;
    }
}
