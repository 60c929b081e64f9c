using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace FenraNo.Manager
{
    /// <summary>
    /// Keyboard queries shared by the windows.
    /// </summary>
    public class SiCKeyboardManager
    {
        /// <summary>
        /// Keys that, held with Alt, are passed on instead of being consumed as a lone Alt press;
        /// F4 so that Alt+F4 still reaches the window's closing.
        /// </summary>
        public static readonly Key[] ShortcutIndicatorTriggerKeys = { Key.F4 };

        /// <summary>
        /// Returns whether one of <paramref name="keys"/> is down on <paramref name="keyboard"/>, or
        /// on the primary keyboard if it is null.
        /// </summary>
        public static bool IsAnyKeyPressed(KeyboardDevice keyboard, IEnumerable<Key> keys)
        {
            KeyboardDevice device = keyboard ?? Keyboard.PrimaryDevice;
            return keys.Any(device.IsKeyDown);
        }
    }
}
