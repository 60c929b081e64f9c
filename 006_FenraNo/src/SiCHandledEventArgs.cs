using System;

namespace FenraNo
{
    /// <summary>
    /// Event data a handler can mark as handled.
    /// </summary>
    public class SiCHandledEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}
