using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using FenraNo.Helpers;

namespace FenraNo.Touch
{
    /// <summary>
    /// Watches the on-screen touch keyboard of the system and tells when it is shown or hidden,
    /// and how high it is. It watches while anyone listens to
    /// <see cref="IsTouchKeyboardVisibleChanged"/>.
    /// </summary>
    public class SiCTouchKeyboardManager
    {
        private static readonly SiCTouchKeyboardManager _instance = new SiCTouchKeyboardManager();
        private static EventHandler _isTouchKeyboardVisibleChanged;
        private DispatcherTimer _timer;

        private SiCTouchKeyboardManager()
        {
        }

        /// <summary>
        /// Raised with the manager as sender when the touch keyboard was shown or hidden.
        /// </summary>
        public static event EventHandler IsTouchKeyboardVisibleChanged
        {
            add
            {
                _isTouchKeyboardVisibleChanged += value;
                _instance.Start();
            }
            remove
            {
                _isTouchKeyboardVisibleChanged -= value;
                if (_isTouchKeyboardVisibleChanged == null)
                {
                    _instance._timer?.Stop();
                }
            }
        }

        public bool IsTouchKeyboardVisible { get; private set; }

        /// <summary>
        /// The height of the touch keyboard on the screen, in pixels; 0 while hidden.
        /// </summary>
        public double TouchKeyboardHeight { get; private set; }

        [DllImport("user32")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        private void Start()
        {
            if (_timer == null)
            {
                _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
                _timer.Tick += (sender, e) => Poll();
            }
            _timer.Start();
        }

        private void Poll()
        {
            IntPtr keyboard = SiCWin32Helper.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "IPTip_Main_Window", null);
            bool visible = keyboard != IntPtr.Zero && IsWindowVisible(keyboard);
            if (visible == IsTouchKeyboardVisible)
            {
                return;
            }
            IsTouchKeyboardVisible = visible;
            TouchKeyboardHeight = 0;
            if (visible)
            {
                SiCWin32Helper.Types.RECT rect = SiCWin32Helper.GetClientRectScreenCoords(keyboard);
                TouchKeyboardHeight = rect.bottom - rect.top;
            }
            _isTouchKeyboardVisibleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
