using System;
using System.Windows;
using System.Windows.Input;

namespace FenraNo.Manager
{
    /// <summary>
    /// Packs WPF values into the parameters of window messages.
    /// </summary>
    public static class SiCConvertHelper
    {
        /// <summary>
        /// The size as an lParam: width in the low word, height in the high word.
        /// </summary>
        public static IntPtr FromSize(Size size)
        {
            return MakeLParam((int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// The position as an lParam: x in the low word, y in the high word.
        /// </summary>
        public static IntPtr FromPosition(Point position)
        {
            return MakeLParam((int)position.X, (int)position.Y);
        }

        /// <summary>
        /// The pressed buttons and modifier keys as the wParam of a mouse message (MK_ flags).
        /// </summary>
        public static IntPtr FromMouseEventArgs(MouseEventArgs e)
        {
            int flags = 0;
            flags |= e.LeftButton == MouseButtonState.Pressed ? 0x0001 : 0;
            flags |= e.RightButton == MouseButtonState.Pressed ? 0x0002 : 0;
            flags |= Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) ? 0x0004 : 0;
            flags |= Keyboard.Modifiers.HasFlag(ModifierKeys.Control) ? 0x0008 : 0;
            flags |= e.MiddleButton == MouseButtonState.Pressed ? 0x0010 : 0;
            flags |= e.XButton1 == MouseButtonState.Pressed ? 0x0020 : 0;
            flags |= e.XButton2 == MouseButtonState.Pressed ? 0x0040 : 0;
            return new IntPtr(flags);
        }

        private static IntPtr MakeLParam(int low, int high)
        {
            return new IntPtr((high << 16) | (low & 0xFFFF));
        }
    }
}
