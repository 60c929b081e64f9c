using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// A grid with offset properties of TopMargin and LeftMargin. 
    /// It will use them for setting the corresponding Marging of the grid.
    /// </summary>
    public class SiCLocationGrid : Grid
    {
        #region consts
        /// <summary>
        /// Margin parts in device-independent pixels; the bottom margin adds several of them to
        /// BottomMargin.
        /// </summary>
        public const double DefaultLocationMargin = 5;
        public const double DefaultLocationStepMenuHeight = 100;
        public const double DefaultLocationFaceliftStepMenuHeight = 70;
        public const double DefaultLocationContextBarHeight = 60;
        public const double DefaultLocationMarginRight = 90;
        public const double ToleranceMarginBottom = 15;
        #endregion

        #region privates
        /// <summary>
        /// The origin of the grid itself, translated into window coordinates to get its top-left
        /// corner.
        /// </summary>
        protected static Point ptZero = new Point(0, 0);
        #endregion

        #region dependency properties

        /// <summary>
        /// TopMargin, BottomMargin and MandatoryLeftMargin are inputs only; their change handlers
        /// write the derived value into the one side of Margin they own.
        /// </summary>
        public static readonly DependencyProperty TopMarginProperty =
            DependencyProperty.Register("TopMargin", typeof(double), typeof(SiCLocationGrid),
                new FrameworkPropertyMetadata(0.0, TopMarginPropertyChanged));

        public static readonly DependencyProperty BottomMarginProperty =
            DependencyProperty.Register("BottomMargin", typeof(double), typeof(SiCLocationGrid),
                new FrameworkPropertyMetadata(0.0, BottomMarginPropertyChanged));

        /// <summary>
        /// A plain field, not a dependency property: changing it does not recompute Margin until
        /// BottomMargin next changes.
        /// </summary>
        bool _addContextBarHeightToBottomMargin = false;

        public static readonly DependencyProperty MandatoryLeftMarginProperty =
           DependencyProperty.Register("MandatoryLeftMargin", typeof(double), typeof(SiCLocationGrid),
               new FrameworkPropertyMetadata(0.0, MandatoryLeftMarginPropertyChanged));

        public static readonly DependencyProperty ClientPositionProperty =
           DependencyProperty.Register("ClientPosition", typeof(System.Windows.Rect), typeof(SiCLocationGrid),
               new FrameworkPropertyMetadata(new Rect(0, 0, 0, 0), FrameworkPropertyMetadataOptions.None, OnClientPositionChanged, null, false, UpdateSourceTrigger.PropertyChanged));

        public static readonly DependencyProperty ClientPositionVisibleProperty =
           DependencyProperty.Register("ClientPositionVisible", typeof(bool), typeof(SiCLocationGrid),
               new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None, OnClientPositionVisibeChanged, null, false, UpdateSourceTrigger.PropertyChanged));
        #endregion

        #region little properties

        /// <summary>
        /// Returns or sets the top margin of this grid
        /// </summary>
        public double TopMargin
        {
            get { return (double)GetValue(TopMarginProperty); }
            set { SetValue(TopMarginProperty, value); }
        }

        private static void TopMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCLocationGrid)d).OnTopMarginPropertyChanged((double)e.OldValue, (double)e.NewValue);
        }

        private void OnTopMarginPropertyChanged(double oldValue, double newValue)
        {
            Thickness m = Margin;
            // The other sides are kept; TopMargin 20 gives Margin.Top 25.
            m.Top = newValue + DefaultLocationMargin;
            Margin = m;
        }

        /// <summary>
        /// Returns or sets the bottom margin of this grid
        /// </summary>
        public double BottomMargin
        {
            get { return (double)GetValue(BottomMarginProperty); }
            set { SetValue(BottomMarginProperty, value); }
        }

        private static void BottomMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCLocationGrid)d).OnBottomMarginPropertyChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// The additional property is needed for facelift scenarios where we have a slightly larger
        /// StepMenu foot with Status bar, which should not overlap with content.
        /// </summary>
        public bool AddContextBarHeightToBottomMargin
        {
            get => _addContextBarHeightToBottomMargin;
            set => _addContextBarHeightToBottomMargin = value;
        }
        
        private void OnBottomMarginPropertyChanged(double oldValue, double newValue)
        {
            Thickness m = Margin;
            if (AddContextBarHeightToBottomMargin)
            {
                // With BottomMargin 10 the bottom becomes 10 + 70 + 5 + 15 + 60 = 160.
                m.Bottom = newValue + DefaultLocationFaceliftStepMenuHeight +
                           DefaultLocationMargin + ToleranceMarginBottom + DefaultLocationContextBarHeight;
            }
            else
            {
                // With BottomMargin 10 the bottom becomes 10 + 100 + 5 + 15 = 130.
                m.Bottom = newValue + DefaultLocationStepMenuHeight + DefaultLocationMargin + ToleranceMarginBottom;
            }
            Margin = m;
        }

        /// <summary>
        /// Returns or sets the mandatory left margin of this grid
        /// </summary>
        public double MandatoryLeftMargin
        {
            get { return (double)GetValue(MandatoryLeftMarginProperty); }
            set { SetValue(MandatoryLeftMarginProperty, value); }
        }

        private static void MandatoryLeftMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SiCLocationGrid)d).OnMandatoryLeftMarginPropertyChanged((double)e.OldValue, (double)e.NewValue);
        }

        private void OnMandatoryLeftMarginPropertyChanged(double oldValue, double newValue)
        {
            Thickness m = Margin;
            // MandatoryLeftMargin 30 gives Margin.Left 35, replacing any left value set through
            // SetMarginLeft.
            m.Left = newValue + DefaultLocationMargin;
            Margin = m;
        }

        /// <summary>
        /// Returns or sets the client position of this grid.
        /// </summary>
        public System.Windows.Rect ClientPosition
        {
            get { return (System.Windows.Rect)GetValue(ClientPositionProperty); }
            set { SetValue(ClientPositionProperty, value); }
        }

        /// <summary>
        /// Returns or sets the visibility of this grid.
        /// </summary>
        public bool ClientPositionVisible
        {
            get { return (bool)GetValue(ClientPositionVisibleProperty); }
            set { SetValue(ClientPositionVisibleProperty, value); }
        }
        #endregion

        #region methods
        /// <summary>
        /// constructor
        /// </summary>
        public SiCLocationGrid()
        {
            IsVisibleChanged += OnIsVisibleChanged;
        }

        /// <summary>
        /// Sets the top margin of this grid
        /// </summary>
        /// <param name="newTop">New top margin</param>
        public void SetMarginTop(double newTop)
        {
            Thickness margin = Margin;
            // Stored as given, without the offset TopMargin adds; a later TopMargin change
            // replaces it.
            margin.Top = newTop;
            Margin = margin;
        }

        /// <summary>
        /// Sets the bottom margin of this grid
        /// </summary>
        /// <param name="newBottom">New bottom margin</param>
        public void SetMarginBottom(double newBottom)
        {
            Thickness margin = Margin;
            margin.Bottom = newBottom;
            Margin = margin;
        }

        /// <summary>
        /// Sets the left margin of this grid
        /// </summary>
        /// <param name="newLeft">New left margin</param>
        public void SetMarginLeft(double newLeft)
        {
            Thickness margin = Margin;
            // The mandatory part is added but not the offset of 5: newLeft 10 with
            // MandatoryLeftMargin 30 gives 40.
            margin.Left = newLeft + MandatoryLeftMargin;
            Margin = margin;
        }

        /// <summary>
        /// Sets the right margin of this grid
        /// </summary>
        /// <param name="newRight">New right margin</param>
        public void SetMarginRight(double newRight)
        {
            Thickness margin = Margin;
            margin.Right = newRight;
            Margin = margin;
        }

        /// <summary>
        /// Sets the margin of this grid
        /// </summary>
        /// <param name="newMargin">New margin</param>
        public void SetMargin(Thickness newMargin)
        {
            // All four sides are replaced, including those derived from the margin properties,
            // until those properties change again.
            Margin = newMargin;
        }

        /// <summary>
        /// Calculates the client position of this grid on OnVisibleChanged.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">The event args</param>
        protected void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Visibility is published before the position, and also when the grid has no window.
            ClientPositionVisible = (bool)args.NewValue;
            SiCLocationGrid g = sender as SiCLocationGrid;
            if (g != null)
            {
                // Outside a window ClientPosition keeps its previous value.
                Window window = Window.GetWindow(g);
                if (window != null)
                {
                    Point pt = g.TranslatePoint(ptZero, window);
                    // SetCurrentValue changes the value without replacing a binding set on
                    // ClientPosition.
                    g.SetCurrentValue(SiCLocationGrid.ClientPositionProperty, new Rect(pt, g.RenderSize));
                }
            }
        }

        /// <summary>
        /// Triggered on change of ClientPositionVisible property.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">The event args.</param>
        private static void OnClientPositionVisibeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Triggered on change of ClientPosition property.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">The event args.</param>
        private static void OnClientPositionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// Method OnRenderSizeChanged. 
        /// Calculates the client position of this grid and sets it to ClientPositionProperty.
        /// </summary>
        /// <param name="sizeInfo"></param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                Point pt = TranslatePoint(ptZero, window);
                // A grid placed at (40, 25) in its window with a new size of 300 x 200 reports
                // Rect(40, 25, 300, 200).
                this.SetCurrentValue(SiCLocationGrid.ClientPositionProperty, new Rect(pt, sizeInfo.NewSize));
            }
        }
        #endregion
    }

}
