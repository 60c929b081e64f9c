using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.Enums;
using FenraNo;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Implements a graphical slide bar.
    /// Usage (Dependencie Property/ Manipulation) are the same as by the API-Control <see cref="Slider"/> which is reused for its realization.
    /// </summary>
    class SiCSlideBar : DependencyObject
    {
        #region Members

        /// <summary>
        /// Null until Load is called and again after Unload; every mouse handler reads positions
        /// relative to this element, so Load must run before the first mouse event.
        /// </summary>
        UIElement _owner;
        /// <summary>
        /// The slide bar draws nothing itself; it forwards every value change to this inner slider,
        /// which clamps and snaps the values and raises the change events.
        /// </summary>
        readonly SiCSlider _slider = new SiCSlider();
        /// <summary>
        /// Base drag distance in pixels for sweeping the whole Minimum to Maximum range, before the
        /// slider's range factor is applied.
        /// </summary>
        const double DefaultSlideRange = 300;
        /// <summary>
        /// Pixels for a full Minimum to Maximum sweep, computed on each left button down; the
        /// unfitted default when the range is empty or no parent window is found.
        /// </summary>
        double _slideRange;
        /// <summary>
        /// The default Point (0,0) marks "no drag in progress"; a press at exactly (0,0) on the
        /// owner is therefore never treated as a drag.
        /// </summary>
        Point _mouseDownPosition;
        double _mouseDownValue;
        /// <summary>
        /// Tracks whether this class took the capture itself, so button up releases only a capture
        /// it obtained.
        /// </summary>
        bool _mouseCaptured;
        SiESlideBarDirection _slideBarDirection;
        /// <summary>
        /// Store the slider value of last mouse move event, then use it to find the
        /// cursor of mouse move event in order to show the correct direction of the 
        /// mouse cursor.
        /// </summary>
        double _previousSliderValue;

        #endregion

        #region Events

        /// <summary>
        /// Event is fired when slidebar was manipulated.
        /// </summary>
        public event EventHandler<SiSRangeInfoEventArgs> SlideBarValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the PrecisionValueText.
        /// </summary>
        public string PrecisionValueText
        {
            // Forwards to the inner slider, which rebuilds this text on every manipulation and
            // setup.
            get
            {
                return _slider.PrecisionValueText;
            }
            set
            {
                _slider.PrecisionValueText = value;
            }
        }

        /// <summary>
        /// Gets or sets the SlideBarDirection.
        /// </summary>
        public SiESlideBarDirection SlideBarDirection
        {
            get
            {
                return _slideBarDirection;
            }
            set
            {
                _slideBarDirection = value;
            }
        }

        /// <summary>
        /// The DependencyProperty for IsDragDistanceProhibited.
        /// </summary>
        public static readonly DependencyProperty IsDragDistanceProhibitedProperty =
            DependencyProperty.Register("IsDragDistanceProhibited", typeof(bool), typeof(SiCSlideBar),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets or sets the value indicating if the mouse has to be dragged a
        /// few pixel before the dragging starts or not.
        /// </summary>
        /// <value>true, if the mouse must not be dragged; otherwise, false.</value>
        [Browsable(true)]
        [Description("Gibt zurück oder setzt einen Wert, der angibt ob die Maus erst ein paar Pixel gedragt werden soll bevor das Dragging startet oder nicht.")]
        public bool IsDragDistanceProhibited
        {
            // When true, a press counts as a drag start at once and the system minimum vertical
            // drag distance is ignored.
            get { return (bool)GetValue(IsDragDistanceProhibitedProperty); }
            set { SetValue(IsDragDistanceProhibitedProperty, value); }
        }

        /// <summary>
        /// The Depencency Property for <see cref="IsEnabled"/>.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SiCSlideBar),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentArrange,
            null, /* PropertyChangedCallback */
            null, /* CoerceValueCallback */ true, UpdateSourceTrigger.PropertyChanged));

        /// <summary>
        /// Gets or sets the value indicating whether the slide bar is enabled or not.
        /// </summary>
        /// <value>true, if the slide bar is enabled; otherwise, false.</value>
        public bool IsEnabled
        {
            // Checked only on button down; while disabled no start position is stored, so later
            // moves and button up do nothing.
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        /// <summary>
        /// The DependencyPropertyKey for the IsSlidingActive property.
        /// We need to declare this property as read only because we want to set its value ourselves but we don't want any other
        /// outside entity to set it. The fact that this DependencyPropertyKey isn't public enforces this restriction.
        /// </summary>
        private static readonly DependencyPropertyKey IsSlidingActivePropertyKey = DependencyProperty.RegisterReadOnly("IsSlidingActive", typeof(bool),
            typeof(SiCSlideBar), new PropertyMetadata(false));

        /// <summary>
        /// The Depencency Property for <see cref="IsSlidingActive"/>.
        /// </summary>
        public static readonly DependencyProperty IsSlidingActiveProperty = IsSlidingActivePropertyKey.DependencyProperty;

        /// <summary>
        /// Gets a value indicating whether the sliding is active or not.
        /// </summary>
        /// <value>true, if the sliding is active; otherwise, false.</value>
        public bool IsSlidingActive
        {
            get { return (bool)GetValue(IsSlidingActiveProperty); }
            // Mirrors the inner slider's flag through the handler attached in Load; raised on
            // every assignment, even when the value is unchanged.
            private set
            {
                SetValue(IsSlidingActivePropertyKey, value);
                if (IsSlidingActiveChanged != null)
                {
                    IsSlidingActiveChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Event is raised, when the value of property IsSlidingActive has changed.
        /// </summary>
        public event EventHandler IsSlidingActiveChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Loads the control.
        /// </summary>
        /// <param name="owner">The owner <see cref="UIElement"/>.</param>
        public void Load(UIElement owner)
        {
            // Wiring must happen exactly once per Load; calling Load twice without Unload attaches
            // every handler twice.
            _owner = owner;
            _slider.SliderValueChanged += SliderValueChanged;
            // This lambda cannot be removed, so Unload leaves it attached; it only copies the
            // slider's flag.
            _slider.IsSlidingActiveChanged += ((a, b) => IsSlidingActive = _slider.IsSlidingActive);
            if (_owner != null)
            {
                _owner.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                _owner.PreviewMouseMove += OnPreviewMouseMove;
                _owner.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
                _owner.LostMouseCapture += OnLostMouseCapture;
            }
        }

        /// <summary>
        /// Unloads the control.
        /// </summary>
        public void Unload()
        {
            // Detaches in the same order as Load, and clearing the owner afterwards makes a second
            // Unload do nothing.
            _slider.SliderValueChanged -= SliderValueChanged;
            if (_owner != null)
            {
                _owner.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
                _owner.PreviewMouseMove -= OnPreviewMouseMove;
                _owner.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
                _owner.LostMouseCapture -= OnLostMouseCapture;
                _owner = null;
            }
        }
        
        /// <summary>
        /// Setups the slide bar.
        /// </summary>
        /// <param name="rangeInfo">The SiSRangeInfo.</param>
        public void SetupSlideBar(SiSRangeInfo rangeInfo)
        {
            _slider.SetupSlider(rangeInfo);
        }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <returns>The maximum value.</returns>
        public double GetMaximum()
        {
            return _slider.Maximum;
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <returns>The minimum value.</returns>
        public double GetMinimum()
        {
            return _slider.Minimum;
        }

        #region EventHandling

        /// <summary>
        /// Event is raised when mouse left button down happened.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        protected void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsEnabled)
            {
                // Value and scale are fixed at the moment of the press; later moves are measured
                // against this point, not against the previous move.
                _mouseDownPosition = e.GetPosition(_owner);
                _mouseDownValue = _slider.Value;
                _previousSliderValue = _slider.Value;

                // Must follow _mouseDownValue, because the pixel range splits the window space by
                // where the starting value lies between Minimum and Maximum.
                _slideRange = CalculatePixelRange(_mouseDownPosition);

                if (IsDragDistanceProhibited)
                {
                    // With the drag distance check off, Started is reported on the press itself,
                    // so button up will still send Completed even without any movement.
                    _slider.SliderManupulationExternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Started, 0);
                }
            }
        }
        
        /// <summary>
        /// Event is raised when mouse move happened.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        protected void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if(e.LeftButton == MouseButtonState.Pressed)
            {
                // Also ignores moves with the button held that began on another element, since no
                // press position was stored here.
                if (_mouseDownPosition != new Point()) // while dragging
                {
                    if (!_mouseCaptured)
                    {
                        // Capture is taken on the first move, not on the press, so a plain click
                        // never captures the mouse.
                        _mouseCaptured = Mouse.Capture(_owner, CaptureMode.Element);
                    }

                    Point currentPosition = e.GetPosition(_owner);
                    // Computed before the distance check, so the first accepted move starts
                    // sliding directly at the dragged value.
                    var value = CalculateSliderValue(_mouseDownPosition, currentPosition);
                    // start dragging, if minimum vertical drag distance is enabled and we havn't gone the
                    // minimum distance, can occurr if OnPreviewMouseLeftButtonDown happened (mouse is pressed)
                    if (!_slider.IsSlidingActive)
                    {
                        // if distance is not enough, break, so slide bar cannot be manipulated
                        if (!IsVerticalMovementBigEnough(_mouseDownPosition, currentPosition))
                        {
                            return;
                        }

                        // Value 0 from the press handler is replaced here by the real dragged
                        // value.
                        _slider.SliderManupulationExternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Started, value);
                    }
                    // value has been changed, so we set the new the value
                    else if (value != _slider.Value)
                    {
                        _slider.SliderManupulationExternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Changed, value);
                    }

                    if (_slider.IsSlidingActive)
                    {
                        // At or beyond a limit the value is clamped, so the no-entry cursor
                        // signals that further dragging has no effect.
                        if(value < _slider.Maximum && value > _slider.Minimum)
                        {
                            //Determine the current slider value of a mouseMove event is higher than the previous one,
                            //we need to show the proper direction of the mouse cursor.
                            if (_previousSliderValue < value)
                            {
                                // Ascending maps a higher value to the upward arrow; Descending
                                // swaps the arrows.
                                Mouse.OverrideCursor = (_slideBarDirection == SiESlideBarDirection.Ascending) ? Cursors.ScrollN : Cursors.ScrollS;
                            }
                            else
                            {
                                Mouse.OverrideCursor = (_slideBarDirection == SiESlideBarDirection.Ascending) ? Cursors.ScrollS : Cursors.ScrollN;
                            }
                        }
                        else
                        {
                            Mouse.OverrideCursor = Cursors.No;
                        }
                    }

                    // Updated even while the start is not yet confirmed, so the first arrow
                    // compares against the most recent move.
                    _previousSliderValue = value;
                }
            }
        }

        /// <summary>
        /// Occurrs, when the owner lost the mouse capture.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // for slider, the changed manipulation should call only by thumb with mouse
            if (_slider.LastRangeManipulation == SiERangeManipulation.eSRM_Changed)
            {
                // Capture lost during a drag, for example through focus change, still ends the
                // manipulation with Completed at the last pointer position.
                Point currentPosition = e.GetPosition(_owner);
                var tmpsliderValue = CalculateSliderValue(_mouseDownPosition, currentPosition);
                _slider.SliderManupulationExternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Completed, tmpsliderValue);
                _mouseDownPosition = new Point();

                Mouse.OverrideCursor = null;
            }

            // Reset unconditionally so the next drag captures again.
            _mouseCaptured = false;
        }

        /// <summary>
        /// Event is raised when mouse left button up happened.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        protected void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Position is taken relative to the owner even when the button goes up outside it,
            // because capture keeps routing events here.
            Point currentPosition = e.GetPosition(_owner);
            // Completed is sent only if a manipulation was started, so a click that never passed
            // the drag distance reports nothing.
            if (_slider.LastRangeManipulation == SiERangeManipulation.eSRM_Started || _slider.LastRangeManipulation == SiERangeManipulation.eSRM_Changed)
            {
                var sliderValue = CalculateSliderValue(_mouseDownPosition, currentPosition);
                _slider.SliderManupulationExternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Completed, sliderValue);
            }

            // Resetting the start point ends the drag state before the capture is released;
            // releasing the capture may raise LostMouseCapture, and this order keeps that handler
            // from acting on the finished drag.
            _mouseDownPosition = new Point();

            Mouse.OverrideCursor = null;

            if (_mouseCaptured)
            {
                Mouse.Capture(_owner, CaptureMode.None);
            }
        }

        #endregion EventHandling

        public bool IsVerticalMovementBigEnough(Point initialPosition, Point currentPosition)
        {
            // Only vertical movement counts; horizontal motion of any size never starts a drag.
            return (Math.Abs(currentPosition.Y - initialPosition.Y) >= SystemParameters.MinimumVerticalDragDistance) || IsDragDistanceProhibited;
        }

        /// <summary>
        /// Calculates the slider value out of the maximum and minimum value of the slider and the pixel range.
        /// </summary>
        /// <param name="initialPosition">The initial position.</param>
        /// <param name="currentPosition">The current position.</param>
        /// <returns>The calculated new slider value.</returns>
        public double CalculateSliderValue(Point initialPosition, Point currentPosition)
        {
            // Example: range 0 to 100 over 300 pixels gives about 0.333 per pixel, so dragging up
            // 30 pixels in Ascending mode adds 10.
            var valuePerPixel = (_slider.Maximum - _slider.Minimum) / _slideRange;
            double sliderValue;
            switch (_slideBarDirection)
            {
                case SiESlideBarDirection.Ascending:
                    // Screen Y grows downward, so initial minus current is positive when the mouse
                    // moves up.
                    sliderValue = _mouseDownValue + (initialPosition.Y - currentPosition.Y) * valuePerPixel;
                    break;
                case SiESlideBarDirection.Descending:
                    sliderValue = _mouseDownValue - (initialPosition.Y - currentPosition.Y) * valuePerPixel;
                    break;
                default:
                    // Any new direction value must be added here, or every mouse move will throw.
                    throw new NotSupportedException();
            }

            // limit value to max/min value
            if (sliderValue > _slider.Maximum)
            {
                sliderValue = _slider.Maximum;
            }
            else if (sliderValue < _slider.Minimum)
            {
                sliderValue = _slider.Minimum;
            }
            return sliderValue;
        }

        /// <summary>
        /// Calculates the pixel range using the window with all the position calculations.
        /// minValue         initialValue            maxValue
        ///    |-------------|-----------|-------------|
        ///    |           windowTop     windowBottom|
        ///  minPosition                             maxPosition
        ///   
        /// Example calculation:
        ///  minValue    initialValue maxValue
        ///    |---x------------x------|   (scale, i.e. range of pixel value of the window: 70 pixel) 
        ///    
        ///    |---------x-------------|   (the pixel range should be at least 300 pixel)
        /// 
        /// The following code calculates the factor (x) with which the pixel range for the initial position
        /// is further extended.
        /// </summary>
        /// <param name="initialPosition">The initial position of the mouse when the dragging is started.</param>
        /// <returns>The pixel range, which is based on the initial position.</returns>
        private double CalculatePixelRange(Point initialPosition)
        {
            // get scale for one pixel
            var scale = _slider.Maximum - _slider.Minimum;
            // An empty range would divide by zero below; the unfitted default range is returned,
            // since a range of 0 makes valuePerPixel infinite or NaN in the value calculation.
            if (scale == 0)
            {
                return DefaultSlideRange * _slider._rangeFactor;
            }

            // Without a parent window there is no height to fit to, and the unfitted default range
            // is returned as above.
            var window = SiCVisualTreeTools.FindParent<Window>(_owner, false);
            if (window == null)
            {
                return DefaultSlideRange * _slider._rangeFactor;
            }

            //calculate factors for top and bottom of the window
            var relativePosition = (_mouseDownValue - _slider.Minimum) / scale;
            // Example: value 25 in range 0 to 100 gives 0.25 of the range above the pointer and
            // 0.75 below.
            var relativePositionInverted = 1.0 - relativePosition;

            //calculate pixel positions of the window
            var pixelRange = DefaultSlideRange * _slider._rangeFactor;
            // Above the start value lies the part toward Maximum; reaching it in Ascending mode
            // needs upward space, and the checks below compare it with the space above the pointer
            // through the window geometry.
            var pixelRangeAboveInitialValue = pixelRange * relativePosition;
            var pixelRangeBelowInitialValue = pixelRange * relativePositionInverted;

            // get region for detection area for maximized window
            double windowTopOffset = 0;

            // With automatic top transformation, three detection heights at the window top are
            // left out so a drag there does not reach the detection area.
            if (SiCommonGUI.Managers.SiCUITransformationManager.Instance.GetTransformationMode(SiCommonGUI.Managers.SiCUITransformationManager.SiEWindowTransformation.Top) == SiCommonGUI.Managers.SiCUITransformationManager.SiETransformationMode.Automatic)
            {
                // ReSharper disable once PossibleLossOfFraction
                windowTopOffset = 3 * SiCommonGUI.Managers.SiCUITransformationManager.Instance.GetDetectionSize(SiCommonGUI.Managers.SiCUITransformationManager.SiEWindowTransformation.Top);
            }

            // Owner coordinates are mapped into window coordinates so the free space above and
            // below can be measured.
            var positionTransformation = _owner.TransformToAncestor(window);
            var windowTopRelative = positionTransformation.Transform(initialPosition);
            var windowTop = windowTopRelative.Y - windowTopOffset;
            // Space below the pointer, from the pointer to the bottom edge of the window.
            var windowBottom = window.ActualHeight - windowTopRelative.Y;

            // if the requested range for the window is bigger than the available pixel range increase the range
            if (pixelRangeAboveInitialValue <= windowBottom && pixelRangeBelowInitialValue <= windowTop)
            {
                // Both parts fit in the window, so the default range is kept unchanged.
                return pixelRange;
            }
            
            // Ratios above 1 show how much a part overflows its side; the larger ratio decides the
            // shrink factor.
            var neededRangeToBottom = pixelRangeBelowInitialValue / windowTop;
            var neededRangeToTop = pixelRangeAboveInitialValue / windowBottom;
            // Example: 300 pixels split 150 and 150, with 100 above and 300 below the pointer:
            // ratios 1.5 and 0.5, factor 1.5, result 100 + 100 = 200 pixels.
            var zoomFactor = Math.Max(neededRangeToTop, neededRangeToBottom);
            // calculate correct value above and below initial position 
            var pixelAbove = pixelRangeBelowInitialValue / zoomFactor;
            var pixelBelow = pixelRangeAboveInitialValue / zoomFactor;

            // The sum is the new pixel range; each part fits its side as long as both sides have
            // room.
            return pixelAbove + pixelBelow;
        }

        /// <summary>
        /// Called when the SliderValue is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void SliderValueChanged(object sender, SiSRangeInfoEventArgs e)
        {
            if (SlideBarValueChanged != null)
            {
                // Passes the slider's own event args on unchanged, with this slide bar as sender.
                SlideBarValueChanged(this, e);
            }
        }
        #endregion Methods
    }
}
