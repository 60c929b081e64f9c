using System.Windows;
using System.Windows.Media;

namespace FenraNo.Helpers
{
    /// <summary>
    /// Helpers for effects and screen scaling.
    /// </summary>
    public static class SiCEffectsHelper
    {
        /// <summary>
        /// How much the system scales the display, per axis (1 at 96 dpi); 1 while no main window
        /// is shown.
        /// </summary>
        public static Vector SystemDpiFactors
        {
            get
            {
                Window window = Application.Current?.MainWindow;
                if (window == null)
                {
                    return new Vector(1, 1);
                }
                DpiScale dpi = VisualTreeHelper.GetDpi(window);
                return new Vector(dpi.DpiScaleX, dpi.DpiScaleY);
            }
        }
    }
}
