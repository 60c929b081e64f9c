using System;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// A frame that takes the largest size of the aspect ratio of <see cref="Ratio"/> that fits.
    /// </summary>
    public class SiCViewFrame : ContentControl
    {
        public static readonly DependencyProperty RatioProperty = DependencyProperty.Register(
            "Ratio", typeof(Size), typeof(SiCViewFrame),
            new FrameworkPropertyMetadata(Size.Empty, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// The size whose aspect ratio the frame keeps; empty for none.
        /// </summary>
        public Size Ratio
        {
            get { return (Size)GetValue(RatioProperty); }
            set { SetValue(RatioProperty, value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            Size ratio = Ratio;
            if (ratio.IsEmpty || ratio.Width <= 0 || ratio.Height <= 0)
            {
                return base.MeasureOverride(constraint);
            }
            double scale = Math.Min(constraint.Width / ratio.Width, constraint.Height / ratio.Height);
            Size size = double.IsInfinity(scale) ? ratio : new Size(ratio.Width * scale, ratio.Height * scale);
            base.MeasureOverride(size);
            return size;
        }
    }
}
