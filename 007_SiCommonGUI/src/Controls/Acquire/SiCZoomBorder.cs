/*
 * Shows a bitmap loaded from a Uri inside a Border. The user can pan it by mouse drag or touch and
 * zoom it by mouse wheel or pinch, and the pan offsets are clamped to the parent's size. Loading
 * an image resets the scale, sizes the border from the parent or from the pixel size, and rebuilds
 * the tile rectangle through Initialize. The class applies no transform to its content: it only
 * computes Scale, TransformX and TransformY for other elements to use. Zoom changes and pan
 * gestures go through CalculateTransformations, which clamps the offsets and then recomputes the
 * tile. The tile is a separate Rectangle, exposed as TileRect, that marks the visible part of the
 * zoomed image within a preview area sized by MediaWidth and MediaMaxHeight.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.ComponentModel;

namespace SiCommonGUI.Controls.Acquire
{
    public class SiCZoomBorder :  Border
    {
        /// <summary>
        /// Setting a non-null Uri loads the image synchronously and resets zoom, size and tile;
        /// null is skipped, so clearing the source leaves sizes, scale and tile as they were.
        /// </summary>
        public static readonly DependencyProperty ImageSourceDataProperty = DependencyProperty.Register(
       "ImageSourceData", typeof(Uri), typeof(SiCZoomBorder)
       , new FrameworkPropertyMetadata(new PropertyChangedCallback(ImageSourceDataPropertyChanged)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Datenquelle für Image")]
        public Uri ImageSourceData
        {
            get { return (Uri)GetValue(ImageSourceDataProperty); }
            set { SetValue(ImageSourceDataProperty, value); }
        }

        private static void ImageSourceDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCZoomBorder siCZoomBorder = sender as SiCZoomBorder;

            if (siCZoomBorder != null && args.NewValue != null)
            {
                Uri uri = (Uri)args.NewValue;
                BitmapImage bitmapImage;

                if (uri != null)
                {
                    try
                    {
                        bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        // OnLoad caches the decoded image during EndInit, so PixelWidth and
                        // PixelHeight are ready on the following lines.
                        bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        bitmapImage.UriSource = uri;
                        bitmapImage.EndInit();

                        // reload picture for X-Ray and Isocenter changes makes it necessary
                        siCZoomBorder.ResetTransformations();

                        // Pixel sizes are stored before sizing because RecalcSizeAsChild,
                        // CalculateTransformations and CalculateTile all read _imageWidth and
                        // _imageHeight.
                        siCZoomBorder._imageWidth = bitmapImage.PixelWidth;
                        siCZoomBorder._imageHeight = bitmapImage.PixelHeight;

                        // also calculates the image size if the zoomed image needs more space than the containers parent
                        FrameworkElement parent = siCZoomBorder.Parent as FrameworkElement;
                        // With a parent, the border takes at least the parent's size, less the
                        // media margin; without one, it takes the pixel size, so a 2000x1000 image
                        // gives Width 2000 and Height 1000.
                        if (parent != null)
                        {
                            siCZoomBorder.RecalcSizeAsChild();
                        }
                        else
                        {
                            siCZoomBorder.Width = bitmapImage.PixelWidth;
                            siCZoomBorder.Height = bitmapImage.PixelHeight;
                        }

                        // Initialize the ScalingAlgorithm with new bitmapimage
                        siCZoomBorder.Initialize();

                        // StreamSource stays null for an image built from UriSource alone, so the
                        // conditional access skips Dispose in that case.
                        bitmapImage.StreamSource?.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        #region Angle

        /// <summary>
        /// Defaults to 0, binds two-way by default and is coerced into the range [0, 360).
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(SiCZoomBorder), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, coerceValueCallback));

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// ensures that angle stays between 0 and 360
        /// </summary>
        private static object coerceValueCallback(DependencyObject d, object baseValue)
        {
            // C# % keeps the sign of the dividend, so -30 stays -30 here and becomes 330 below;
            // 725 becomes 5 and 360 becomes 0.
            double newAngle = (double)baseValue % 360.0;
            if (newAngle < 0)
                return newAngle + 360;
            else
                return newAngle;
        }
        #endregion Angle


        #region Scale
        /// <summary>
        /// Working scaling property Value that only scale the image, do not changes other things. 
        /// Value must be not smaller than 1.0, and must be not bigger than Zoom
        /// </summary>
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
            "Scale", typeof(double), typeof(SiCZoomBorder), new FrameworkPropertyMetadata(1.0, new PropertyChangedCallback(ScalePropertyChanged)));

        /// <summary>
        /// Each change rescales the current pan offsets through ScalePropertyChanged;
        /// SetZoomChecked is the path that keeps Scale between 0.5 and 5.0.
        /// </summary>
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set
            {
                SetValue(ScaleProperty, value);
            }
        }

        private static void ScalePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCZoomBorder siCZoomBorder = sender as SiCZoomBorder;

            if (siCZoomBorder != null && args.NewValue != null)
            {
                // Offsets grow in proportion to the scale so the same image point stays at the
                // view center: TransformX 50 with Scale going from 1.0 to 1.2 becomes 60 before
                // CalculateTransformations clamps it.
                siCZoomBorder.CalculateTransformations(siCZoomBorder.TransformX * ((double)args.NewValue / (double)args.OldValue), siCZoomBorder.TransformY * ((double)args.NewValue / (double)args.OldValue));
            }
        }
        #endregion Scale

        #region TransformX & TransformY
        /// <summary>
        /// Property containing X-offset of scaled image used when moving the image by mouse
        /// </summary>
        public static readonly DependencyProperty TransformXProperty = DependencyProperty.Register(
          "TransformX", typeof(double), typeof(SiCZoomBorder));

        /// <summary>
        /// TransformX and TransformY have no change callback: a value set from outside is neither
        /// clamped nor reflected in the tile until the next calculation.
        /// </summary>
        public double TransformX
        {
            get { return (double)GetValue(TransformXProperty); }
            set { SetValue(TransformXProperty, value); }
        }

        /// <summary>
        /// Property containing Y-offset of scaled image used when moving the image by mouse
        /// </summary>
        public static readonly DependencyProperty TransformYProperty = DependencyProperty.Register(
          "TransformY", typeof(double), typeof(SiCZoomBorder));

        public double TransformY
        {
            get { return (double)GetValue(TransformYProperty); }
            set { SetValue(TransformYProperty, value); }
        }
        #endregion TransformX & TransformY

        #region TileRect

        /// <summary>
        /// TileRect holds the preview Rectangle that CalculateTile sizes and moves; Initialize
        /// replaces it with a new collapsed instance at construction and on each image load.
        /// </summary>
        public static readonly DependencyProperty TileRectProperty = DependencyProperty.Register(
       "TileRect", typeof(Rectangle), typeof(SiCZoomBorder));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MyDescription")]
        public Rectangle TileRect
        {
            get { return (Rectangle)GetValue(TileRectProperty); }
            set { SetValue(TileRectProperty, value); }
        }
        #endregion TileRect

        /// <summary>
        /// Amount added to or subtracted from Scale per mouse wheel event, whatever the size of the
        /// wheel delta.
        /// </summary>
        public double ScaleStep { get; private set; } = 0.2;

        /// <summary>
        /// The last three pinch zoom samples, newest at index 0, averaged to smooth touch zoom;
        /// cleared at each manipulation start.
        /// </summary>
        private double[] _interpolPinch = new double[3];
        /// <summary>
        /// _minScale and _maxScale are the bounds applied by SetZoomChecked; _baseScale is the
        /// value ResetTransformations restores.
        /// </summary>
        private double _minScale = 0.5;
        private double _baseScale = 1.0;
        private double _maxScale = 5.0;
        /// <summary>
        /// Added only to the left Margin in SetMargin; _margin and the size calculations use
        /// MediaWidth without it.
        /// </summary>
        private double _marginOffset = 25; //additional MarginOffset for X-axis
        /// <summary>
        /// Subtracted from MediaWidth to get the preview area width in CalculateTile.
        /// </summary>
        private double _mediaOffset = 10; //additional MediaOffset for X-axis

        #region MediaWidth

        /// <summary>
        /// Width of the preview area beside the image; each change recomputes the tile and then the
        /// left margin, and the coerce callback returns the value unchanged.
        /// </summary>
        public static readonly DependencyProperty MediaWidthProperty = DependencyProperty.Register(
            "MediaWidth", typeof(double), typeof(SiCZoomBorder), new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(MediaWidthPropertyChanged), new CoerceValueCallback(MediaWidthCoerceValue)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Breite des Media elements")]
        public double MediaWidth
        {
            get { return (double)GetValue(MediaWidthProperty); }
            set { SetValue(MediaWidthProperty, value); }
        }

        private static void MediaWidthPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCZoomBorder siCZoomBorder = sender as SiCZoomBorder;

            if (siCZoomBorder != null && args.NewValue != null)
            {
                // CalculateTile runs before SetMargin, so this tile pass still sees the previous
                // _margin when computing the parent's usable width.
                siCZoomBorder.CalculateTile();
                siCZoomBorder.SetMargin();
            }
        }

        private static object MediaWidthCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion MediaWidth

        #region MediaMaxHeight

        /// <summary>
        /// Caps the preview area height in CalculateTile; changing it triggers no recalculation by
        /// itself.
        /// </summary>
        public static readonly DependencyProperty MediaMaxHeightProperty = DependencyProperty.Register(
            "MediaMaxHeight", typeof(double), typeof(SiCZoomBorder), new FrameworkPropertyMetadata(0.0));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Maximalhöhe LiveView")]
        public double MediaMaxHeight
        {
            get { return (double)GetValue(MediaMaxHeightProperty); }
            set { SetValue(MediaMaxHeightProperty, value); }
        }

        #endregion MediaMaxHeight

        #region TargetRectVisibility

        /// <summary>
        /// Gates all tile work in CalculateTile; it defaults to Collapsed, so no tile is computed
        /// until it is set to Visible.
        /// </summary>
        public static readonly DependencyProperty TargetRectVisibilityProperty = DependencyProperty.Register(
            "TargetRectVisibility", typeof(Visibility), typeof(SiCZoomBorder), new FrameworkPropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(TargetRectVisibilityPropertyChanged), new CoerceValueCallback(TargetRectVisibilityCoerceValue)));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Sichtbarkeit Targetrect")]
        public Visibility TargetRectVisibility
        {
            get { return (Visibility)GetValue(TargetRectVisibilityProperty); }
            set { SetValue(TargetRectVisibilityProperty, value); }
        }

        private static void TargetRectVisibilityPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCZoomBorder siCZoomBorder = sender as SiCZoomBorder;

            if (siCZoomBorder != null && args.NewValue != null)
            {
                Visibility mediaRectVisibility = (Visibility)args.NewValue;
                // Only Collapsed acts at once, by hiding the current tile; switching to Visible
                // shows the tile only when a later pan, zoom, MediaWidth change or image load runs
                // CalculateTile.
                if(mediaRectVisibility.Equals(Visibility.Collapsed))
                {
                    siCZoomBorder.TileRect.SetCurrentValue(Rectangle.VisibilityProperty, Visibility.Collapsed);
                }
            }
        }

        private static object TargetRectVisibilityCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion MediaRectVisibility

        #region MediaRestrictsSize

        /// <summary>
        /// When true, the default, MediaWidth is reserved on the left: SetMargin shifts the border,
        /// and the size and clamp calculations subtract _margin from the parent's width.
        /// </summary>
        public static readonly DependencyProperty MediaRestrictsSizeProperty = DependencyProperty.Register(
            "MediaRestrictsSize", typeof(bool), typeof(SiCZoomBorder), new FrameworkPropertyMetadata(true));

        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an ob die Größe durch das Media Element beeinflusst wird.")]
        public bool MediaRestrictsSize
        {
            get { return (bool)GetValue(MediaRestrictsSizeProperty); }
            set { SetValue(MediaRestrictsSizeProperty, value); }
        }

        #endregion MediaRestrictsSize

        /// <summary>
        /// _leftButtonDown marks an active mouse drag; _isTouchManipulation is true between
        /// manipulation start and completion, and blocks new mouse drags meanwhile.
        /// </summary>
        private bool _leftButtonDown;
        private bool _isTouchManipulation;

        /// <summary>
        /// _start is the pointer position at the last mouse press in this element's coordinates;
        /// _origin holds TransformX and TransformY at that moment.
        /// </summary>
        private Point _origin;
        private Point _start;


        /// <summary>
        /// width of unscaled image
        /// </summary>
        private double _imageWidth;

        /// <summary>
        /// height of unscaled image
        /// </summary>
        private double _imageHeight;

        /// <summary>
        /// Margin of other sib control
        /// </summary>
        private double _margin;

        /// <summary>
        /// Initialize SiCZoomBorder-object with a rectangle
        /// </summary>
        public SiCZoomBorder()
        {
            // At construction TargetRectVisibility still has its Collapsed default, so the
            // CalculateTile call inside Initialize does nothing here.
            Initialize();
        }

        /// <summary>
        /// Initialize SiCZoomBorder-object
        /// </summary>
        private void Initialize()
        {
            //creates new rectangle to show the selected picture
            Rectangle rc = new Rectangle();
            // The rectangle starts collapsed, so nothing shows until CalculateTile finds the
            // zoomed image larger than the parent.
            rc.Visibility = System.Windows.Visibility.Collapsed;
            this.SetCurrentValue(TileRectProperty, rc);

            // sett base scaling for new image
            ResetTransformations();
            // ResetTransformations sets Scale first, and its callback rescales the old offsets;
            // these two lines then force both offsets to zero, which centers the image.
            this.SetCurrentValue(TransformXProperty, 0.0);
            this.SetCurrentValue(TransformYProperty, 0.0);

            // calculate position of tile
            CalculateTile();
        }

        /// <summary>
        /// Method to set the Margin of a image that is bigger than the UI element
        /// </summary>
        private void SetMargin()
        {
            // Needs a FrameworkElement parent; without one, neither Margin nor _margin changes.
            FrameworkElement parent = this.Parent as FrameworkElement;
            if (parent != null)
            {
                if (MediaRestrictsSize)
                {
                    // For example, MediaWidth 300 gives a left margin of 325, while _margin
                    // becomes 300.
                    this.Margin = new Thickness(MediaWidth + _marginOffset, 0, 0, 0);
                }
                _margin = MediaWidth;
            }
        }

        /// <summary>
        /// Method for recalculate the picturesizes and also the displaysizes as child of other element
        /// </summary>
        private void RecalcSizeAsChild()
        {
            FrameworkElement parent = this.Parent as FrameworkElement;
            if (parent != null)
            {
                // Sizes use the unscaled image: a parent of 800x600 with a 640x480 image and
                // _margin 300 under MediaRestrictsSize gives Height 600 and Width max(500, 640) =
                // 640.
                this.Height = Math.Max(parent.ActualHeight, _imageHeight);
                double width = MediaRestrictsSize ? parent.ActualWidth - _margin : parent.ActualWidth;
                this.Width = Math.Max(width, _imageWidth);
            }
        }

        /// <summary>
        /// Method to reset scalingvalue of the new and displaying image
        /// </summary>
        private void ResetTransformations()
        {
            // SetCurrentValue keeps any binding on Scale, and ScalePropertyChanged fires only if
            // the value differs from the current one.
            this.SetCurrentValue(ScaleProperty, _baseScale);
        }

        /// <summary>
        /// Handle parent (common container of image and canvas) sizechanged
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            // Moves the SizeChanged subscription from the old parent to the new one, taken from
            // the logical Parent, so only the current parent's resizes reach Parent_SizeChanged
            // and RecalcSizeAsChild.
            FrameworkElement oldParentElement = oldParent as FrameworkElement;

            if (oldParentElement != null)
            {
                oldParentElement.SizeChanged -= new SizeChangedEventHandler(Parent_SizeChanged);
            }

            FrameworkElement parent = this.Parent as FrameworkElement;

            if (parent != null)
            {
                parent.SizeChanged += new SizeChangedEventHandler(Parent_SizeChanged);
            }

            base.OnVisualParentChanged(oldParent);
        }

        /// <summary>
        /// Handle parent size changed
        /// </summary>
        private void Parent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // called when main window is changed
            RecalcSizeAsChild();
        }

        /// <summary>
        /// Handle mouse double up/down: zoom
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // Only the sign of Delta counts: any upward event adds 0.2, any downward one subtracts
            // 0.2, and SetZoomChecked then clamps the result.
            double zoom = e.Delta > 0 ? ScaleStep : -ScaleStep;
            SetZoomChecked(zoom);

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Handle mouse down
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // While a touch manipulation is active, a left button press does not start a drag.
            if (!_isTouchManipulation)
            {
                _start = e.GetPosition(this);
                _origin = new Point(TransformX, TransformY);
                this.Cursor = Cursors.Hand;
                // Capture keeps move and release events coming even when the pointer leaves the
                // border, so the drag ends in OnMouseLeftButtonUp.
                this.CaptureMouse();
                _leftButtonDown = true;
            }

            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Handle mouse up
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Runs for every left button release, not only after a drag started here, and always
            // resets the cursor to Arrow.
            this.ReleaseMouseCapture();
            this.Cursor = Cursors.Arrow;
            _leftButtonDown = false;

            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Handle mouse move
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_leftButtonDown)
            {
                // The new offset is the starting offset plus pointer movement: start (100,100),
                // now (130,90) and origin (0,0) give dist (-30,10) and offsets (30,-10) before
                // clamping.
                Vector dist = _start - e.GetPosition(this);
                if (Math.Abs(dist.X) > 0 || Math.Abs(dist.Y) > 0)
                {
                    CalculateTransformations(_origin.X - dist.X, _origin.Y - dist.Y);
                }
            }

            // Mouse moves are marked handled whether or not a drag is in progress.
            e.Handled = true;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Handle manipulation delta
        /// </summary>
        protected override void OnManipulationDelta(ManipulationDeltaEventArgs e)
        {
            // Manipulation origin in this element's coordinates; it is null when the container is
            // not a UIElement, and then no panning happens.
            Point? pos = (e.ManipulationContainer as UIElement)?.TranslatePoint(e.ManipulationOrigin, this);

            //zoom
            if (e.Manipulators.Count() > 1)
            {
                if (e.DeltaManipulation.Scale.Length > 0)
                {
                    // For a uniform factor s, DeltaManipulation.Scale is (s,s) with length s·√2,
                    // so this equals 1 − 1/s: s = 1.05 gives about 0.048, and s = 0.95 about
                    // −0.053.
                    double zoom = 1 - Math.Sqrt(2) / e.DeltaManipulation.Scale.Length;
                    // Samples with a magnitude below 0.001, or of 0.1 and above, are dropped.
                    if (Math.Abs(zoom) > 0.001 && Math.Abs(zoom) < 0.1)
                    {
                        _interpolPinch[2] = _interpolPinch[1];
                        _interpolPinch[1] = _interpolPinch[0];
                        _interpolPinch[0] = zoom;
                        // Slots still zero after a start dilute the first samples: a first 0.048
                        // averages to 0.016.
                        zoom = _interpolPinch.Average();
                        // Above Scale 1 the step grows with the scale, so Scale 2 with an average
                        // of 0.016 adds 0.032; at or below 1 the average is added as it is.
                        double newZoom = Scale > 1 ? Scale * zoom : zoom;
                        SetZoomChecked(newZoom);
                    }
                }
            }

            if (pos.HasValue)
            {
                // _start is set only by a mouse press; when the origin differs from it, the
                // translation delta is added to the current offsets and clamped.
                Vector dist = _start - pos.Value;
                if (Math.Abs(dist.X) > 0 || Math.Abs(dist.Y) > 0)
                {
                    CalculateTransformations(TransformX + e.DeltaManipulation.Translation.X, TransformY + e.DeltaManipulation.Translation.Y);
                }
            }

            base.OnManipulationDelta(e);
        }

        /// <summary>
        /// Handle manipulation start
        /// </summary>
        protected override void OnManipulationStarted(ManipulationStartedEventArgs e)
        {
            // Clears the pinch history so each gesture's average starts fresh.
            Array.Clear(_interpolPinch, 0, 3);
            _isTouchManipulation = true;

            base.OnManipulationStarted(e);
        }

        /// <summary>
        /// Handle manipulation end
        /// </summary>
        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {
            _isTouchManipulation = false;

            base.OnManipulationCompleted(e);
        }

        /// <summary>
        /// Method for centering the image 
        /// </summary>
        public void TransformToLookAt(Point relativeCenter)
        {
            // relativeCenter gives the target point as fractions of the image size on each axis;
            // the resulting offsets place that point at the view center.
            double clickedImageX;
            double clickedImageY;

            double originalTransformedOffsetX;
            double originalTransformedOffsetY;

            // get the by the user selected pixelposition of the adapted image
            clickedImageX = _imageWidth * Scale * relativeCenter.X;
            clickedImageY = _imageHeight * Scale * relativeCenter.Y;

            // wichtig -1 multiplikator ist nicht unbedingt nötig das er aber irgendwo auf 1 gesetzt ist

            // get the original offset postion
            originalTransformedOffsetX = -1 * (clickedImageX - (_imageWidth * Scale)*0.5);
            // For example, width 1000 at Scale 2 and relativeCenter.X 0.75 give a clicked point of
            // 1500, a half width of 1000 and an offset of −500; a center of 0.5 gives 0.
            originalTransformedOffsetY = -1 * (clickedImageY - (_imageHeight * Scale) * 0.5);

            // use the TansformMethode for the correct translations
            CalculateTransformations(originalTransformedOffsetX, originalTransformedOffsetY);
        }

        /// <summary>
        /// Method for restricted scaling of zoomed image
        /// </summary>
        public void SetZoomChecked(double zoom)
        {
            // Zoom is added, not multiplied: Scale 4.9 plus 0.2 gives 5.1, clamped to 5.0; Scale
            // 0.6 minus 0.2 gives 0.4, clamped to 0.5.
            double result = Scale + zoom;

            // restriction for zoomscaling
            if (result < _minScale)
            {
                result = _minScale;
            }
            else if (result > _maxScale)
            {
                result = _maxScale;
            }

            // When the result differs from the current Scale, ScalePropertyChanged rescales and
            // clamps the offsets.
            this.SetCurrentValue(ScaleProperty, result);
        }

        public double GetImageAspectRatio()
        {
            // For example, 2000x1000 gives 2.0; the result is 0 while no image height is known.
            return _imageHeight > 0 ? (_imageWidth / _imageHeight) : 0;
        }
        /// <summary>
        /// Method to calculate picturesituation and offsetpositions
        /// </summary>
        private void CalculateTransformations(double actualTransformationX, double actualTransformationY)
        {
            // Bounds come from the scaled image size and the parent's actual size; without a
            // parent, the requested offsets are stored unclamped.
            double actualWidth = _imageWidth * Scale;
            double actualHeight = _imageHeight * Scale;

            FrameworkElement parent = this.Parent as FrameworkElement;

            if (parent != null)
            {
                // Math.Abs makes the limit half the size difference either way: a 1500-high scaled
                // image in a 900-high parent allows ±300, and a 600-high one allows ±150 inside
                // the gap.
                double topBottomMaxDistance = Math.Abs((actualHeight - parent.ActualHeight) / 2);
                double margin = MediaRestrictsSize ? _margin : 0;
                // Reserved media width counts as lost parent width: scaled width 2000, parent 1400
                // and _margin 300 give (2000 − 1400 + 300) / 2 = 450.
                double leftRightMaxDistance = Math.Abs((actualWidth - parent.ActualWidth + margin) / 2);

                //Rule 1 - Restrict Picture to be not bigger than child element

                // Image Vertikal größer als Zone, im Wert schieben nachregeln
                if (actualTransformationY > topBottomMaxDistance)
                {
                    actualTransformationY = topBottomMaxDistance;
                }
                else if (actualTransformationY < -topBottomMaxDistance)
                {
                    actualTransformationY = -topBottomMaxDistance;
                }
                // Image Horizontal größer oder gleich als Zone
                if (actualTransformationX > leftRightMaxDistance)
                {
                    actualTransformationX = leftRightMaxDistance;
                }
                else if (actualTransformationX < -leftRightMaxDistance)
                {
                    actualTransformationX = -leftRightMaxDistance;
                }
            }

            // Offsets are stored before CalculateTile because it reads TransformX and TransformY.
            this.SetCurrentValue(TransformXProperty, actualTransformationX);
            this.SetCurrentValue(TransformYProperty, actualTransformationY);

            CalculateTile();
        }

        /// <summary>
        /// calculates tile rectangle and position
        /// </summary>
        private void CalculateTile()
        {
            // Nothing is computed or hidden here while TargetRectVisibility is not Visible;
            // collapsing is handled in its change callback.
            if (TargetRectVisibility.Equals(Visibility.Visible))
            {
                double mediaWidth = 1; //gesamtwert von childrectangle
                double parentWidth = 0;
                double parentHeight = 0;
                double actualWidth = _imageWidth * Scale; //aktuale scalierung
                double actualHeight = _imageHeight * Scale; //aktuale scalierung

                // The preview is MediaWidth − 10 wide with the image's aspect ratio, capped at
                // MediaMaxHeight: a 2000x1000 image with MediaWidth 410 gives 400x200, and with
                // MediaMaxHeight 150 it becomes 300x150.
                double ratio = _imageHeight / _imageWidth;
                double availableHeight = (MediaWidth - _mediaOffset) * ratio;
                double availableWidth = MediaWidth - _mediaOffset;

                if (availableHeight > MediaMaxHeight)
                {
                    availableHeight = MediaMaxHeight;
                    availableWidth = availableHeight * 1 / ratio;
                }

                FrameworkElement parent = this.Parent as FrameworkElement;

                if (parent != null)
                {
                    // Parent width less the reserved media width, as in CalculateTransformations;
                    // without a parent, both values stay 0.
                    parentWidth = MediaRestrictsSize ? parent.ActualWidth - _margin : parent.ActualWidth;
                    parentHeight = parent.ActualHeight;
                }

                Rectangle rv = TileRect;
                // While the control is not visible, the tile keeps its last size and position.
                if (rv != null && this.IsVisible)
                {
                    // The tile appears only when the scaled image overflows the parent in at least
                    // one direction.
                    if (actualWidth > parentWidth || actualHeight > parentHeight)
                    {
                        // math the perecentage which is visibled in parent
                        double rvWidthScale = Math.Min(parentWidth / actualWidth, 1);
                        // Fractions of the scaled image that fit, capped at 1: continuing the
                        // example, Scale 2 (4000x2000) in a 1000x800 parent gives 0.25 and 0.4.
                        double rvHeightScale = Math.Min(parentHeight / actualHeight, 1);

                        // Preview units per image pixel, so 300 / 2000 = 0.15; it stays 1 when the
                        // preview width or the image width is not positive.
                        if (availableWidth > 0 && _imageWidth > 0)
                        {
                            mediaWidth = availableWidth / _imageWidth;
                        }

                        // set the visible rect with maximum 100% 
                        rv.Width = _imageWidth * mediaWidth * rvWidthScale;
                        // In the example, the tile is 2000 · 0.15 · 0.25 = 75 wide and 1000 · 0.15
                        // · 0.4 = 60 high.
                        rv.Height = _imageHeight * mediaWidth * rvHeightScale;

                        rv.Visibility = System.Windows.Visibility.Visible;

                        if (TransformX != 0 || TransformY != 0)
                        {
                            TransformGroup transformGroup = new TransformGroup();
                            TranslateTransform translateTransform = new TranslateTransform();

                            // calculate the new recttransformation with help of the percentage and the media width
                            translateTransform.X = (-TransformX / actualWidth) * availableWidth;
                            // Offsets map onto the preview with the opposite sign, since the tile
                            // moves against the image: TransformX 500 gives −500 / 4000 · 300 =
                            // −37.5.
                            translateTransform.Y = (-TransformY / actualHeight) * availableHeight;

                            // Keeps the tile inside the preview: a leftover of 150 − 60 = 90
                            // limits Y to ±45, and a leftover of 300 − 75 = 225 limits X to
                            // ±112.5, so −37.5 stays.
                            double leftoverHeight = availableHeight - rv.Height;

                            // limit all into the 'lane', but limiting should be also be done before
                            if (translateTransform.Y > leftoverHeight / 2)
                            {
                                translateTransform.Y = leftoverHeight / 2;
                            }
                            else if (translateTransform.Y < (-leftoverHeight / 2))
                            {
                                translateTransform.Y = (-leftoverHeight / 2);
                            }

                            // calculate step two to calculate the horizontal see above
                            double leftoverWidth = availableWidth - rv.Width;

                            if (translateTransform.X > leftoverWidth / 2)
                            {
                                translateTransform.X = leftoverWidth / 2;
                            }
                            else if (translateTransform.X < (-leftoverWidth / 2))
                            {
                                translateTransform.X = (-leftoverWidth / 2);
                            }

                            // put the transformation into the group
                            transformGroup.Children.Add(translateTransform);
                            // A new TransformGroup is assigned on each pass; it holds only the
                            // clamped translation.
                            this.TileRect.SetCurrentValue(RenderTransformProperty, transformGroup);
                        }
                        else
                        {
                            // With both offsets zero, the tile stays centered in the preview.
                            this.TileRect.SetCurrentValue(RenderTransformProperty, Transform.Identity);
                        }
                    }
                    else
                    {
                        // When the whole scaled image fits, the tile is shrunk to zero and hidden.
                        rv.Width = 0;
                        rv.Height = 0;

                        rv.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
        }
    }
}
