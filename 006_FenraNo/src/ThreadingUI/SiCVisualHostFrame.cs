using System;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.ThreadingUI
{
    /// <summary>
    /// Frame around the root of a hosted view (its child); tells when the root was measured, as
    /// the root's size may change without the frame's own size changing.
    /// </summary>
    public class SiCVisualHostFrame : Decorator
    {
        public event EventHandler RootMeasured;

        protected override Size MeasureOverride(Size constraint)
        {
            Size size = base.MeasureOverride(constraint);
            RootMeasured?.Invoke(this, EventArgs.Empty);
            return size;
        }
    }
}
