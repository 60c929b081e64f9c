/*
 * Rotates the control about its center, one full turn per second, for as long as it is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FenraNo
{
    /// <summary>
    /// A wheel that turns while it is shown, to tell that work goes on.
    /// </summary>
    public class SiCSpinningWheel : Control
    {
        private readonly RotateTransform _rotation = new RotateTransform();

        static SiCSpinningWheel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCSpinningWheel), new FrameworkPropertyMetadata(typeof(SiCSpinningWheel)));
        }

        public SiCSpinningWheel()
        {
            RenderTransform = _rotation;
            // An origin of 0.5,0.5 makes the rotation pivot on the control's center rather than
            // its top-left corner.
            RenderTransformOrigin = new Point(0.5, 0.5);
            // Each time the control becomes visible, a new 0→360 animation starts from zero.
            // Passing null when it is hidden removes the animation, so the wheel stops.
            IsVisibleChanged += (sender, e) => _rotation.BeginAnimation(RotateTransform.AngleProperty, IsVisible
                ? new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever }
                : null);
        }
    }
}
