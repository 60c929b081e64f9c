/*
 * A WPF shape whose DefiningGeometry rebuilds a frozen arc from the render size, stroke thickness
 * and SweepAngle, and a change of SweepAngle redraws it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FenraNo.Arc
{
    /// <summary>
    /// An arc along the largest circle that fits the shape, starting at the top and running
    /// clockwise over <see cref="SweepAngle"/> degrees.
    /// </summary>
    public class SiCArc : Shape
    {
        public static readonly DependencyProperty SweepAngleProperty = DependencyProperty.Register(
            "SweepAngle", typeof(double), typeof(SiCArc),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double SweepAngle
        {
            get { return (double)GetValue(SweepAngleProperty); }
            set { SetValue(SweepAngleProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                // Half the stroke is taken off so the stroke stays inside the shape; a shape
                // thinner than its stroke gets radius 0.
                double radius = Math.Max(0, Math.Min(RenderSize.Width, RenderSize.Height) / 2 - StrokeThickness / 2);
                Point center = new Point(RenderSize.Width / 2, RenderSize.Height / 2);
                // The sign is dropped and the sweep is capped below a full turn, where start and
                // end would meet; 90 gives pi/2.
                double sweep = Math.Min(Math.Abs(SweepAngle), 359.999) * Math.PI / 180;
                Point start = new Point(center.X, center.Y - radius);
                Point end = new Point(center.X + radius * Math.Sin(sweep), center.Y - radius * Math.Cos(sweep));
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(start, false, false);
                    // The large-arc flag is set beyond 180 degrees, which picks the longer of the
                    // two arcs between start and end.
                    context.ArcTo(end, new Size(radius, radius), 0, sweep > Math.PI, SweepDirection.Clockwise, true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }
    }
}
