using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace FenraNo.Manager
{
    /// <summary>
    /// Tells which keys were held down when a key press timed out.
    /// </summary>
    public class SiCKeyPressedTimoutEventArgs : EventArgs
    {
        public SiCKeyPressedTimoutEventArgs(ReadOnlyCollection<Key> pressedKeys)
        {
            PressedKeys = pressedKeys;
        }

        public ReadOnlyCollection<Key> PressedKeys { get; private set; }
    }
}
