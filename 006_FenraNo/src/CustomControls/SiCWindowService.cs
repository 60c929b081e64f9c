using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Window queries shared by the windows.
    /// </summary>
    public static class SiCWindowService
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private static readonly Dictionary<object, List<Window>> s_hiddenWindows = new Dictionary<object, List<Window>>();

        [DllImport("user32")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);

        /// <summary>
        /// Returns where <paramref name="window"/> is on the screen, in device independent units.
        /// Unlike Left and Top this is right for a maximized window too.
        /// </summary>
        public static Rect GetBounds(Window window)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            PresentationSource source = PresentationSource.FromVisual(window);
            if (handle == IntPtr.Zero || source?.CompositionTarget == null || !GetWindowRect(handle, out RECT rect))
            {
                return new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
            }
            var bounds = new Rect(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
            bounds.Transform(source.CompositionTarget.TransformFromDevice);
            return bounds;
        }
   
        /// <summary>
        /// Hides the visible windows that have an owner, but the requester; UnhideAllChildWindows
        /// with the same requester shows them again.
        /// </summary>
        public static void HideAllChildWindows(object requester)
        {
            List<Window> hidden = new List<Window>();
            foreach (Window window in Application.Current.Windows)
            {
                if (window.Owner != null && window.IsVisible && !ReferenceEquals(window, requester))
                {
                    window.Hide();
                    hidden.Add(window);
                }
            }
            s_hiddenWindows[requester] = hidden;
        }

        /// <summary>
        /// Shows the windows again that HideAllChildWindows hid for the requester.
        /// </summary>
        public static void UnhideAllChildWindows(object requester)
        {
            List<Window> hidden;
            if (s_hiddenWindows.TryGetValue(requester, out hidden))
            {
                s_hiddenWindows.Remove(requester);
                foreach (Window window in hidden)
                {
                    window.Show();
                }
            }
        }
    }
}
