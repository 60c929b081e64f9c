namespace SiCommonGUI.Controls.Acquire
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using SiCommonGUI.Managers;
    using FenraNo.CustomControls;
    using FenraNo.ThreadingUI;

    /// <summary>
    /// Representing a camera status image control.
    /// </summary>
    [TemplatePart(Name = _liveImageName, Type = typeof(Grid))]
    [TemplatePart(Name = _liveViewHostName, Type = typeof(SiCVisualHostFrame))]
    [TemplatePart(Name = _inputTextFieldName, Type = typeof(SiCTextBox))]
    public class SiCAcquireCalibrationControl : Control
    {
        /// <summary>
        /// The live image template part name
        /// </summary>
        private const string _liveImageName = "PART_LiveImage";

        /// <summary>
        ///  The live view host template part name
        /// </summary>
        private const string _liveViewHostName = "PART_LiveViewHost";

        /// <summary>
        /// The input text field template part name
        /// </summary>
        private const string _inputTextFieldName = "PART_InputTextField";

        /// <summary>
        /// The live image template part
        /// </summary>
        private Grid _liveImage;

        /// <summary>
        /// The live view host template part
        /// </summary>
        private SiCVisualHostFrame _liveViewHost;

        /// <summary>
        /// The input text field template part
        /// </summary>
        private SiCTextBox _inputTextField;

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCAcquireCalibrationControl"/> class.
        /// </summary>
        public SiCAcquireCalibrationControl()
        {
            // The column width depends on this control's height, so it is recomputed on resize and
            // on load. Changes in the live image size arrive separately through RootMeasured.
            this.SizeChanged += (sender, e) => this.UpdateWidth();
            this.Loaded += (sender, e) => this.UpdateWidth();
        }

        /// <summary>
        /// Static initialization
        /// </summary>
        static SiCAcquireCalibrationControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCAcquireCalibrationControl), new FrameworkPropertyMetadata(typeof(SiCAcquireCalibrationControl)));
        }

        /// <summary>
        /// Gets or sets the MaxWidth of the SplitterColumn.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("MaxWidth der SplitterColumn")]
        public double SplitterColumnMaxWidth
        {
            get { return (double)this.GetValue(SplitterColumnMaxWidthProperty); }
            set { this.SetValue(SplitterColumnMaxWidthProperty, value); }
        }

        /// <summary>
        /// The default maximum width of the SplitterColumn.
        /// </summary>
        public static readonly DependencyProperty SplitterColumnMaxWidthProperty = DependencyProperty.Register("SplitterColumnMaxWidth", typeof(double), typeof(SiCAcquireCalibrationControl), new FrameworkPropertyMetadata(Double.NaN));

        /// <summary>
        /// Gets or sets the DesiredSize ratio when no bitmap is available on the camera.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Ratio von NoPic")]
        public Size NoPicRatio
        {
            get { return (Size)this.GetValue(NoPicRatioProperty); }
            set { this.SetValue(NoPicRatioProperty, value); }
        }

        /// <summary>
        /// The default aspect ratio when no bitmap is available on the camera.
        /// </summary>
        public static readonly DependencyProperty NoPicRatioProperty = DependencyProperty.Register("NoPicRatio", typeof(Size), typeof(SiCAcquireCalibrationControl), new FrameworkPropertyMetadata(new Size(4, 5)));

        /// <summary>
        /// Respond to change of area height.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event argument</param>
        private void OnRootMeasured(object sender, EventArgs e)
        {
            this.UpdateWidth();
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this._liveImage = this.GetTemplateChild(_liveImageName) as Grid;
            this._liveViewHost = this.GetTemplateChild(_liveViewHostName) as SiCVisualHostFrame;
            if (this._liveViewHost != null)
            {
                // When the live view host finishes measuring, the width is recomputed, because the
                // image's desired size can change without this control resizing.
                this._liveViewHost.RootMeasured += this.OnRootMeasured;
            }

            this._inputTextField = this.GetTemplateChild(_inputTextFieldName) as SiCTextBox;
            if (this._inputTextField != null)
            {
                this._inputTextField.KeyDown += this.OnInputTextField_KeyDown;
            }
        }

        /// <summary>
        /// Sends the input text to the camera.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event argument</param>
        private void OnInputTextField_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key triggers a send. Other keys are left to the text box.
            if (System.Windows.Input.Key.Return == e.Key)
            {
                SiCCameraStatusManager.Instance.SendCalibrationInputText(null);
            }
        }

        /// <summary>
        /// Updates the <see cref="SplitterColumnMaxWidth"/>.
        /// </summary>
        private void UpdateWidth()
        {
            double height = this.ActualHeight;

            // Before the template is applied, or without a PART_LiveImage grid, size and margin
            // are zero. With a bitmap this gives a content width of 0, so only the margins remain.
            var size = this._liveImage?.DesiredSize ?? default;
            var margin = this._liveImage?.Margin ?? default;

            double marginWidth = margin.Left + margin.Right;
            double marginHeight = margin.Top + margin.Bottom;

            height -= marginHeight;
            // The scale is the available height divided by the image content height, both without
            // margins. Example: ActualHeight 500 with margins of 10 on each side gives 480 / (260
            // - 20) = 2.
            double scale = ComputeScaleFactor(Math.Max(height, 0.0), Math.Max(size.Height - marginHeight, 0.0));

            // Continuing the example, a desired width of 420 gives (420 - 20) * 2 = 800, and the
            // result is clamped to 0 or more.
            double width = Math.Max((size.Width - marginWidth) * scale, 0.0);

            // Without a bitmap, the desired size of the live image is ignored and NoPicRatio is
            // used. Example: with the default 4x5 and a height of 480, the scale is 96 and the
            // width is 384.
            if (!SiCCameraStatusManager.Instance.HasBitmap)
            {
                height = Math.Max(height, 0.0);
                scale = ComputeScaleFactor(height, this.NoPicRatio.Height);
                width = scale * this.NoPicRatio.Width;
            }

            // The horizontal margins are added back so the column holds the image plus its
            // margins. The example gives 800 + 20 = 820.
            this.SplitterColumnMaxWidth = width + marginWidth;
        }

        /// <summary>
        /// Computes an aspect ratio.
        /// </summary>
        /// <param name="availableHeight">the height in pixels</param>
        /// <param name="contentHeight">the height in device independed units</param>
        /// <returns>a ratio value for scaling</returns>
        private static double ComputeScaleFactor(double availableHeight, double contentHeight)
        {
            // A zero or negative content height yields a scale of 0 instead of infinity or NaN.
            // The width then collapses to the margins alone.
            return contentHeight > 0 ? availableHeight / contentHeight : 0.0;
        }
    }
}
