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

        public T Data { get; private set; }
    }
}
