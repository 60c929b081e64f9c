using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using System;
using System.ComponentModel;

using FenraNo.Controls;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Represents a dartboard-like UI element that serves as an input for the InsertationAxis as stated in the CoaDiag.
    /// The dartboard allows direct manipulation by the user. The <see cref="CursorPosition"/> will indicate
    /// the current position chosen by the user.
    /// </summary>
    [TemplatePart(Name = PART_DartboardCanvas, Type = typeof(Canvas))]
    [TemplatePart(Name = PART_Thumb, Type = typeof(Thumb))]
    public class SiCInsertionAxisDartboard : Control
    {
        #region Constants
        /// <summary>
        /// Specifies the name of the canvas the dartboard is placed in.
        /// </summary>
        private const string PART_DartboardCanvas = "PART_DartboardCanvas";

        /// <summary>
        /// Specifies the name of the drag element on the canvas which indicates the cursor position.
        /// </summary>
        private const string PART_Thumb = "PART_Thumb";
        #endregion
        #region Fields
        /// <summary>
        /// If the template is active, contains the canvas the dartboard is on.
        /// </summary>
        private Canvas _dartboardCanvas;

        /// <summary>
        /// If the template is active, contains the drag element which indicates the cursor position.
        /// </summary>
        private Thumb _thumb;
        #endregion
        #region Dependency Properties

        #region IsCrossHairVisible

        /// <summary>
        /// Dependency property for <see cref="IsCrossHairVisible"/>.
        /// </summary>
        public static readonly DependencyProperty IsCrossHairVisibleProperty = DependencyProperty.Register
        (
            "IsCrossHairVisible",
            typeof(bool),
            typeof(SiCInsertionAxisDartboard),
            new FrameworkPropertyMetadata(true)
        );
        #endregion
        #region ManipulationState

        /// <summary>
        /// Dependency property key of <see cref="ManipulationState"/> to make it read-only.
        /// </summary>
        private static readonly DependencyPropertyKey ManipulationStatePropertyKey = DependencyProperty.RegisterReadOnly
        (
            "ManipulationState",
            typeof(SiESliderState),
            typeof(SiCInsertionAxisDartboard),
            new FrameworkPropertyMetadata(SiESliderState.Invalid)
        );

        /// <summary>
        /// Dependency property for <see cref="ManipulationState"/>.
        /// </summary>
        public static readonly DependencyProperty ManipulationStateProperty = ManipulationStatePropertyKey.DependencyProperty;
        #endregion
        #region CursorPosition

        /// <summary>
        /// Dependency property for <see cref="CursorPosition"/>.
        /// </summary>
        public static readonly DependencyProperty CursorPositionProperty = DependencyProperty.Register
        (
            "CursorPosition",
            typeof(Point),
            typeof(SiCInsertionAxisDartboard),
            new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, CursorPositionPropertyChanged)
        );
        #endregion
        #region CenterOfValidArea

        /// <summary>
        /// Dependency property for <see cref="CenterOfValidArea"/>.
        /// </summary>
        public static readonly DependencyProperty CenterOfValidAreaProperty = DependencyProperty.Register
        (
            "CenterOfValidArea",
            typeof(Point),
            typeof(SiCInsertionAxisDartboard),
            new FrameworkPropertyMetadata(new Point(0, 0), CenterOfValidAreaPropertyChanged)
        );
        #endregion
        #region RadiusXOfValidArea

        /// <summary>
        /// Dependency property for <see cref="RadiusXOfValidArea"/>.
        /// </summary>
        public static readonly DependencyProperty RadiusXOfValidAreaProperty = DependencyProperty.Register
        (
            "RadiusXOfValidArea",
            typeof(double),
            typeof(SiCInsertionAxisDartboard),
            new FrameworkPropertyMetadata(1d)
        );
        #endregion
        #region RadiusYOfValidArea

        /// <summary>
        /// Dependency property for <see cref="RadiusYOfValidArea"/>.
        /// </summary>
        public static readonly DependencyProperty RadiusYOfValidAreaProperty = DependencyProperty.Register
        (
            "RadiusYOfValidArea",
            typeof(double),
            typeof(SiCInsertionAxisDartboard),
            new FrameworkPropertyMetadata(1d)
        );
        #endregion
        #endregion
        #region Dependency Property Wrappers

        #region IsCrossHairVisible
        /// <summary>
        /// Gets or sets if the cross hair in the middle of the dartboard should be visible.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt, ob das Fadenkreuz in der Mitte der Dartscheibe angezeigt wird.")]
        public bool IsCrossHairVisible
        {
            get
            {
                return (bool)GetValue(IsCrossHairVisibleProperty);
            }
            set
            {
                SetValue(IsCrossHairVisibleProperty, value);
            }
        }
        #endregion
        #region ManipulationState

        /// <summary>
        /// Gets the current manipulation state the user is in.
        /// </summary>
        public SiESliderState ManipulationState
        {
            get
            {
                return (SiESliderState)GetValue(ManipulationStateProperty);
            }
            private set
            {
                SetValue(ManipulationStatePropertyKey, value);
            }
        }
        #endregion
        #region CursorPosition

        /// <summary>
        /// Gets or sets the current position of the cursor. The coordinates of the position are normalized
        /// to a value between [-1; 1].
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt die Position des Cursors auf dem Dartboard zurück oder setzt diese. Die Koordinaten der Position liegen immer im Wertebereich [-1; 1].")]
        public Point CursorPosition
        {
            get
            {
                return (Point)GetValue(CursorPositionProperty);
            }
            set
            {
                SetValue(CursorPositionProperty, value);
            }
        }

        private static void CursorPositionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCInsertionAxisDartboard owner = sender as SiCInsertionAxisDartboard;

            if (owner != null)
            {
                owner.UpdateCursorPositionOnCanvas();
            }
        }
        #endregion
        #region CenterOfValidArea

        /// <summary>
        /// Gets or sets the center of the valid area. Typically this is either the center of the dartboard (0, 0), or
        /// the reference point if the tooth is deeper than expected.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt das Zentrum des gültigen Wertebereichs zurück oder setzt dieses. Dies ist üblicherweise entweder das Zentrum der Dartscheibe, also (0, 0), oder aber der Referenzpunkt, wenn eine Einschränkung vorliegt.")]
        public Point CenterOfValidArea
        {
            get
            {
                return (Point)GetValue(CenterOfValidAreaProperty);
            }
            set
            {
                SetValue(CenterOfValidAreaProperty, value);
            }
        }

        private static void CenterOfValidAreaPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCInsertionAxisDartboard owner = sender as SiCInsertionAxisDartboard;

            // Point is a value type, so the boxed new value is never null; the check only guards
            // the cast.
            if (owner != null && args.NewValue != null)
            {
                // The value is only read here; changing the center does not move the cursor back
                // inside the new area.
                Point point = (Point)args.NewValue;
            }
        }
        #endregion
        #region RadiusXOfValidArea

        /// <summary>
        /// Gets or sets the radius of the valid area in x direction.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt den Radius des gültigen Bereichs in X-Richtung zurück oder setzt diesen.")]
        public double RadiusXOfValidArea
        {
            get
            {
                return (double)GetValue(RadiusXOfValidAreaProperty);
            }
            set
            {
                SetValue(RadiusXOfValidAreaProperty, value);
            }
        }
        #endregion
        #region RadiusYOfValidArea

        /// <summary>
        /// Gets or sets the radius of the valid area in y direction.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt den Radius des gültigen Bereichs in Y-Richtung zurück oder setzt diesen.")]
        public double RadiusYOfValidArea
        {
            get
            {
                return (double)GetValue(RadiusYOfValidAreaProperty);
            }
            set
            {
                SetValue(RadiusYOfValidAreaProperty, value);
            }
        }
        #endregion
        #endregion
        #region Initialization
        /// <summary>
        /// Static ctor.
        /// </summary>
        static SiCInsertionAxisDartboard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCInsertionAxisDartboard),
                                                    new FrameworkPropertyMetadata(
                                                    typeof(SiCInsertionAxisDartboard)));
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SiCInsertionAxisDartboard"/> class.
        /// </summary>
        public SiCInsertionAxisDartboard()
        {
            // Always update the position of the cursor even if nobody else thought it would be necessary.
            LayoutUpdated += OnLayoutUpdated;
        }
        #endregion
        #region Construct
        /// <summary>
        /// Adjusts the given point, so that it is inside the safe area.
        /// </summary>
        private void EnsurePointWithinValidArea(ref Point point)
        {
            // A zero or negative X radius collapses the area to a vertical segment: X is pinned to
            // the center and Y is clamped to center plus or minus the Y radius. For example,
            // center (0, 0.2), Y radius 0.3 and point (0.5, 0.9) become (0, 0.5).
            if (RadiusXOfValidArea <= 0)
            {
                point.X = CenterOfValidArea.X;

                var delta = Math.Abs(point.Y - CenterOfValidArea.Y);

                if (delta > RadiusYOfValidArea)
                {
                    if (point.Y > CenterOfValidArea.Y)
                    {
                        point.Y = CenterOfValidArea.Y + RadiusYOfValidArea;
                    }
                    else
                    {
                        point.Y = CenterOfValidArea.Y - RadiusYOfValidArea;
                    }
                }
            }
            else
            {
                Vector vPoint = new Vector(point.X, point.Y);
                Vector vCenter = new Vector(CenterOfValidArea.X, CenterOfValidArea.Y);

                // Get a vector which points from the center of the ellipse to the point which we have to perhaps adjust.
                var vPointToAdjust = vPoint - vCenter;

                // Determine the radius of the ellipse we need to use for further calculations.
                double r;

                // With equal radii the ellipse is a circle, so the radius does not depend on the
                // angle.
                if (RadiusXOfValidArea == RadiusYOfValidArea)
                {
                    r = RadiusXOfValidArea;
                }
                else
                {
                    // www.wolframalpha.com:
                    // Radius of ellipse in dependence of the angle phi and the half-diameters a and b:
                    // r(phi) = (a * b) / (sqrt(a^2 * sin(phi)^2 + b^2 * cos(phi)^2))

                    // The angle will be the angle between the point to adjust and the x-axis, but first we have to 
                    // determine result of the formula with a = RadiusXOfValidArea and b = RadiusYOfValidArea.
                    var ab = RadiusXOfValidArea * RadiusYOfValidArea;
                    var vToRight = new Vector(1, 0);
                    // AngleBetween returns degrees, so it is converted to radians for Sin and Cos.
                    // A zero-length offset gives an angle of zero, and the point stays unchanged
                    // because its length cannot exceed r.
                    var phi = Vector.AngleBetween(vToRight, vPointToAdjust) * Math.PI / 180;
                    var sinSquared = Math.Pow(Math.Sin(phi), 2);
                    var cosSquared = Math.Pow(Math.Cos(phi), 2);
                    var aSquared = Math.Pow(RadiusXOfValidArea, 2);
                    var bSquared = Math.Pow(RadiusYOfValidArea, 2);

                    // For example, with a = 2, b = 1 and phi = 90°, r = 2 / sqrt(4·1 + 1·0) = 1,
                    // which is the Y radius, as expected straight up.
                    r = ab / Math.Sqrt(aSquared * sinSquared + bSquared * cosSquared);
                }

                // Points inside or on the boundary are left untouched; only outside points are
                // pulled in along the ray from the center.
                if (vPointToAdjust.Length > r)
                {
                    // Determine factor of the scaling.
                    var factor = vPointToAdjust.Length / r;

                    // Scale length of the point vector so that it lies exactly at the boundary of the ellipse.
                    var scaled = vPointToAdjust / factor;

                    // Move scaled vector so that its base is back in the origin of the ellipse.
                    var adjusted = scaled + vCenter;

                    point = new Point(adjusted.X, adjusted.Y);
                }
            }
        }

        /// <summary>
        /// From canvas to normalized coordinates.
        /// </summary>
        private Point FromCanvasToNormalizedCoordinates(Point canvasCoords)
        {
            // Both conversions need the canvas size, so the template must provide the canvas part
            // before any conversion.
            if (_dartboardCanvas == null)
            {
                throw new InvalidOperationException(String.Format("No element with the name '{0}' could be found!", PART_DartboardCanvas));
            }

            var width = _dartboardCanvas.ActualWidth;
            var height = _dartboardCanvas.ActualHeight;
            // The dartboard is the largest centered circle that fits, taken from the shorter side
            // and anchored at the top-left. For example, a 200 by 300 canvas gives a radius of
            // 100, and canvas (150, 100) maps to (0.5, 0).
            var dartboardRadius = Math.Min(width, height) / 2;

            // The canvas center maps to (0, 0) and the board edge to ±1. Values beyond the board
            // fall outside [-1; 1] and are limited only by the valid area.
            var xNormalized = (canvasCoords.X - dartboardRadius) / dartboardRadius;
            // A canvas with zero size, for example before layout, makes this division return NaN
            // or infinity.
            var yNormalized = (canvasCoords.Y - dartboardRadius) / dartboardRadius;

            return new Point(xNormalized, yNormalized);
        }

        /// <summary>
        /// From normalized to canvas coordinates.
        /// </summary>
        private Point FromNormalizedToCanvasCoordinates(Point normalizedCoords)
        {
            if (_dartboardCanvas == null)
            {
                throw new InvalidOperationException(String.Format("No element with the name '{0}' could be found!", PART_DartboardCanvas));
            }

            var width = _dartboardCanvas.ActualWidth;
            var height = _dartboardCanvas.ActualHeight;
            var dartboardRadius = Math.Min(width, height) / 2;

            // This is the exact inverse of FromCanvasToNormalizedCoordinates, so values survive a
            // round trip unchanged while the canvas size stays the same.
            var xNotNormalized = normalizedCoords.X * dartboardRadius + dartboardRadius;
            var yNotNormalized = normalizedCoords.Y * dartboardRadius + dartboardRadius;

            return new Point(xNotNormalized, yNotNormalized);
        }

        /// <summary>
        /// From top left corner coordinates to center coordinates of the displayed element.
        /// </summary>
        private Point FromTopLeftToCenter(Point topLeft, FrameworkElement element)
        {
            return new Point(topLeft.X + element.ActualWidth / 2, topLeft.Y + element.ActualHeight / 2);
        }

        /// <summary>
        /// From center coordinates to top left corner coordinates of the displayed element.
        /// </summary>
        private Point FromCenterToTopLeft(Point center, FrameworkElement element)
        {
            return new Point(center.X - element.ActualWidth / 2, center.Y - element.ActualHeight / 2);
        }

        /// <summary>
        /// Reacts on layout updates.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            UpdateCursorPositionOnCanvas();
        }

        /// <summary>
        /// Updates the position of cursor on canvas.
        /// </summary>
        private void UpdateCursorPositionOnCanvas()
        {
            // Without a thumb there is nothing to place, and the canvas lookup is skipped. If the
            // template has a thumb but no canvas, the conversion throws.
            if (_thumb != null)
            {
                // Express the position to be displayed on the canvas.
                var newPositionOnCanvas = FromNormalizedToCanvasCoordinates(CursorPosition);

                // The origin of the drag element should be in its top left corner, but we need the midpoint of it.
                var newPositionOnCanvasTopLeft = FromCenterToTopLeft(newPositionOnCanvas, _thumb);

                // The thumb is placed by its top-left corner, so its own size is subtracted first
                // to center it on the cursor point.
                Canvas.SetLeft(_thumb, newPositionOnCanvasTopLeft.X);
                Canvas.SetTop(_thumb, newPositionOnCanvasTopLeft.Y);
            }
        }
        #endregion
        #region Event Processing
        /// <summary>
        /// Updates the local control template to a new one.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are removed from the previous thumb, so a re-applied template does not
            // leave the old part reacting to input.
            if (_thumb != null)
            {
                _thumb.DragDelta -= _thumb_DragDelta;
                _thumb.PreviewMouseLeftButtonDown -= _thumb_PreviewMouseLeftButtonDown;
                _thumb.PreviewMouseLeftButtonUp -= _thumb_PreviewMouseLeftButtonUp;
            }

            _dartboardCanvas = Template.FindName(PART_DartboardCanvas, this) as Canvas;
            _thumb = Template.FindName(PART_Thumb, this) as Thumb;

            if (_thumb != null)
            {
                _thumb.DragDelta += _thumb_DragDelta;
                _thumb.PreviewMouseLeftButtonDown += _thumb_PreviewMouseLeftButtonDown;
                _thumb.PreviewMouseLeftButtonUp += _thumb_PreviewMouseLeftButtonUp;
            }
        }

        private void _thumb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This uses Preview events so the state changes even when the thumb itself handles the
            // mouse button.
            ManipulationState = SiESliderState.Pressed;
        }

        private void _thumb_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ManipulationState = SiESliderState.Released;
        }

        private void _thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_dartboardCanvas == null || _thumb == null)
            {
                // A template that lacks either part leaves dragging without effect instead of
                // throwing.
                return;
            }

            // Get the current top left position of the drag element on the canvas.
            var currentPositionOnCanvasTopLeft = new Point(Canvas.GetLeft(_thumb), Canvas.GetTop(_thumb));

            // Update the drag delta to get the next position of the canvas.
            var delta = new Vector(e.HorizontalChange, e.VerticalChange);
            var currentPositionOnCanvasTopLeftUpdated = currentPositionOnCanvasTopLeft + delta;

            // Place new position on the midpoint of the drag element.
            var newPositionOnCanvas = FromTopLeftToCenter(currentPositionOnCanvasTopLeftUpdated, _thumb);

            var newNormalizedPosition = FromCanvasToNormalizedCoordinates(newPositionOnCanvas);

            // Make sure the new position is valid before setting.
            EnsurePointWithinValidArea(ref newNormalizedPosition);

            // Set the current cursor position without overriding existing bindings.
            this.SetCurrentValue(CursorPositionProperty, newNormalizedPosition);

            // Dragging is set after the position change, so observers of the state already see the
            // new cursor position.
            ManipulationState = SiESliderState.Dragging;
        }
        #endregion
    }
}
