namespace FenraNo
{
    /// <summary>
    /// Event data that carries one value and can be marked as handled.
    /// </summary>
    public class SiCHandledEventArgs<T> : SiCHandledEventArgs
    {
        public SiCHandledEventArgs(T data)
        {
            Data = data;
        }

        /// <summary>
        /// Lets the sender preset whether the event counts as handled.
        /// </summary>
        public SiCHandledEventArgs(T data, bool handled)
            : this(data)
        {
            Handled = handled;
        }

        public T Data { get; private set; }
    }
}
