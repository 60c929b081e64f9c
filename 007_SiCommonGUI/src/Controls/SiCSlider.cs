using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using VelleVan.Consts;
using SiCommonGUI.Controls.Enums;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Implements an erxtended slider control which is used both for slide bars as well as
    /// for standard slider controls.
    /// </summary>
    public class SiCSlider : Slider
    {
        /// <summary>
        /// The DependencyProperty for the PrecisionValueText.
        /// </summary>
        public static readonly DependencyProperty PrecisionValueProperty;

        /// <summary>
        /// Gets or sets the PrecisionValueText.
        /// </summary>
        public string PrecisionValueText
        {
            // Display text made of the value formatted to the current precision followed by the
            // unit.
            get { return (string)this.GetValue(PrecisionValueProperty); }
            set { this.SetValue(PrecisionValueProperty, value); }
        }

        #region Members

        /// <summary>
        /// Stores the manipulation source.
        /// </summary>
        SiEManipulationSource _manipulationSource;
        /// <summary>
        /// Plain field mirror of IsSlidingActive, written in the same assignment, so value change
        /// handling can test it without reading the dependency property.
        /// </summary>
        bool _sliderProcessing;
        /// <summary>
        /// Last value reported in any event; a Changed with the same value is dropped.
        /// </summary>
        double _lastValue;
        int _precision;
        /// <summary>
        /// The Checked message is send to commas 5 times, this flag is to avoid that execution of the command happens 5 times.
        /// </summary>
        SiERangeManipulation _lastRangeManipulation = SiERangeManipulation.eSRM_Error;

        #endregion Members

        #region Properties

        /// <summary>
        /// Gets or sets the slider value for external binding purpose.
        /// To set the slider value from application not the method CSiSliderRange.SliderManupulationExternal should be used!
        /// </summary>
        /// <value>The slider value.</value>
        public static readonly DependencyProperty SliderValueProperty;

        /// <summary>
        /// Gets or sets the slider value for external binding purpose.
        /// </summary>
        /// <value>The slider value.</value>
        [Bindable(true)]
        public SiSRangeInfo SliderValue
        {
            // Written by SetCurrentValue after every reported manipulation, so bindings see each
            // started, changed and completed state.
            get { return (SiSRangeInfo) this.GetValue(SliderValueProperty); }
            set 
            { 
                this.SetValue(SliderValueProperty, value);
            }
        }

        /// <summary>
        /// Called when SliderValue changed, basically calling the method to setup the slider with the handled SiSRangeInfo.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The DependencyPropertyChangedEventArgs.</param>
        private static void SliderValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var slider = sender as SiCSlider;
            if (slider != null)
            {
                var sliderValue = (SiSRangeInfo)args.NewValue;
                
            }
        }

        /// <summary>
        /// Gets or sets the SiSRangeInfoSetup.
        /// </summary>
        /// <value>The SiSRangeInfoSetup.</value>
        public static readonly DependencyProperty RangeInfoSetupProperty;

        /// <summary>
        /// Gets or sets the SiSRangeInfoSetup for external binding purpose.
        /// </summary>
        /// <value>The SiSRangeInfoSetup.</value>
        public SiSRangeInfo RangeInfoSetup
        {
            get { return (SiSRangeInfo)this.GetValue(RangeInfoSetupProperty); }
            set { this.SetValue(RangeInfoSetupProperty, value); }
        }

        /// <summary>
        /// Ranges the info setup property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The DependencyPropertyChangedEventArgs.</param>
        private static void RangeInfoSetupPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var slider = sender as SiCSlider;
            if (slider != null)
            {
                var sliderValue = (SiSRangeInfo)args.NewValue;
                // Setting RangeInfoSetup reconfigures the slider right away; null or invalid info
                // is ignored inside SetupSlider.
                slider.SetupSlider(sliderValue);
            }
        }

        /// <summary>
        /// Event is fired when Slider was manipulated.
        /// </summary>
        public event EventHandler<SiSRangeInfoEventArgs> SliderValueChanged;
        
        /// <summary>
        /// Gets the last range manipulation.
        /// </summary>
        public SiERangeManipulation LastRangeManipulation => _lastRangeManipulation;

        /// <summary>
        /// The DependencyPropertyKey for the read only IsSlidingActive property.
        /// </summary>
        private static readonly DependencyPropertyKey IsSlidingActivePropertyKey;

        /// <summary>
        /// The DependencyProperty for <see cref="IsSlidingActive"/>.
        /// </summary>
        public static readonly DependencyProperty IsSlidingActiveProperty;

        /// <summary>
        /// True from Started until Completed; while true, setup info that is not Completed is
        /// discarded.
        /// </summary>
        public bool IsSlidingActive
        {
            get { return (bool)GetValue(IsSlidingActiveProperty); }
            private set
            {
                // The field is updated together with the property so both always agree.
                SetValue(IsSlidingActivePropertyKey, _sliderProcessing = value);
                if (IsSlidingActiveChanged != null)
                {
                    IsSlidingActiveChanged(this, EventArgs.Empty);
                }
            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Event is raised, when the value of property IsSlidingActive has changed.
        /// </summary>
        public event EventHandler IsSlidingActiveChanged;

        #endregion Events

        #region Methods

        /// <summary>
        /// Called when [preview mouse double click].
        /// </summary>
        /// <param name="e">The KeyEventArgs.</param>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            // Double clicks are swallowed so they cannot start extra manipulations on the slider.
            e.Handled = true;
        }

        /// <summary>
        /// Initializes the <see cref="SiCSlider" /> class.
        /// </summary>
        static SiCSlider()
        {
            TickPlacementProperty.OverrideMetadata(typeof(SiCSlider), 
                new FrameworkPropertyMetadata(TickPlacement.Both));

            PrecisionValueProperty = DependencyProperty.Register("PrecisionValueText", typeof(string),
                typeof(SiCSlider));

            SliderValueProperty = DependencyProperty.Register("SliderValue", typeof(SiSRangeInfo),
                typeof(SiCSlider), new FrameworkPropertyMetadata(new SiSRangeInfo()));

            RangeInfoSetupProperty = DependencyProperty.Register("RangeInfoSetup", typeof(SiSRangeInfo),
                typeof(SiCSlider), new FrameworkPropertyMetadata(null, RangeInfoSetupPropertyChanged));

            IsSlidingActivePropertyKey = DependencyProperty.RegisterReadOnly("IsSlidingActive", typeof(bool),
                typeof(SiCSlider), new PropertyMetadata(false));

            IsSlidingActiveProperty = IsSlidingActivePropertyKey.DependencyProperty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSlider" /> class.
        /// </summary>
        public SiCSlider()
        {
            // Snapping is enabled by default; SetupSlider may switch it off per range info.
            IsSnapToTickEnabled = true;
            IsMoveToPointEnabled = true;

            PreviewMouseLeftButtonDown += Slider_MouseManipulationStarted;
            ValueChanged += Slider_ValueChanged;
            PreviewMouseLeftButtonUp += Slider_MouseManipulationCompleted;
            
            PreviewKeyDown += Slider_KeyManipulationStarted;
            PreviewKeyUp += Slider_KeyManipulationCompleted;
        }

        /// <summary>
        /// Setups the slider.
        /// </summary>
        /// <param name="rangeInfo">The range info.</param>
        public void SetupSlider(SiSRangeInfo rangeInfo)
        {
            if (rangeInfo == null || !rangeInfo.IsValid())
            {
                // invalid slider info result in to no compute request
                return;
            }

            // Prevents external updates from moving the thumb while the user drags; only a
            // Completed message gets through.
            if (_sliderProcessing && rangeInfo.m_eRangeManipulation != SiERangeManipulation.eSRM_Completed)
            {
                // if slider is processed then wait for the completed manipulation
                return;
            }

            // Detached while properties change, so setting Minimum, Maximum or Value here raises
            // no manipulation events; reattached at the end.
            ValueChanged -= Slider_ValueChanged;

            // get out of range values (like too high or too small values)    
            switch (rangeInfo.eMsgAction)
            {
                case SiEMessageAction.eSet:
                case SiEMessageAction.eStatus:
                    {
                        // disable element if parameter passing is ignored
                        if (rangeInfo.isVisible != null)
                        {
                            if(rangeInfo.isVisible.Value)
                            {
                                this.SetCurrentValue(VisibilityProperty, Visibility.Visible);
                            }
                            else
                            {
                                this.SetCurrentValue(VisibilityProperty, Visibility.Collapsed);
                            }
                        }

                        if (rangeInfo.isEnabled != null)
                        {
                            IsEnabled = rangeInfo.isEnabled.Value;
                        }

                        if(rangeInfo.m_bIsSnapToTickEnabled != null)
                            IsSnapToTickEnabled = rangeInfo.m_bIsSnapToTickEnabled.Value;

                        if (!double.IsNaN(rangeInfo.m_dMinimum))
                        {
                            // Minimum is set before Maximum; the base slider coerces its values,
                            // so a new range lying wholly above the old one may be affected by
                            // this order.
                            Minimum = rangeInfo.m_dMinimum;
                        }
                        if (!double.IsNaN(rangeInfo.m_dMaximum))
                        {
                            Maximum = rangeInfo.m_dMaximum;
                        }
                        if (!double.IsNaN(rangeInfo.m_dSmallChange))
                        {
                            SmallChange = rangeInfo.m_dSmallChange;
                        }
                        if (!double.IsNaN(rangeInfo.m_dLargeChange))
                        {
                            LargeChange = rangeInfo.m_dLargeChange;
                        }
                        if (!rangeInfo.IsPrecisionIgnore())
                        {
                            _precision = rangeInfo.m_iPrecision;
                        }
                        if (rangeInfo.m_dSlidebarSlideFactor > 0)
                        {
                            // Only positive factors are taken; 0 or negative keeps the previous
                            // factor used by the slide bar pixel range.
                            _rangeFactor = rangeInfo.m_dSlidebarSlideFactor;
                        }
                        if (!SiSStringTemplates.IsIgnore(rangeInfo.m_sUnit))
                        {
                            Unit = rangeInfo.m_sUnit;
                        }
                        else
                        {
                            Unit = string.Empty;
                        }

                        // Tick spacing follows the small change whenever that field is set.
                        if (!double.IsNaN(rangeInfo.m_dSmallChange))
                        {
                            TickFrequency = rangeInfo.m_dSmallChange;
                        }

                        if (!double.IsNaN(rangeInfo.m_dValue))
                        {
                            Value = rangeInfo.m_dValue;
                        }
                    }
                    break;
                case SiEMessageAction.eInitilize:
                    {
                        // Hide slider at startup
                        Visibility = Visibility.Collapsed;
                    }
                    break;
                default:
                    {
                        Visibility = Visibility.Collapsed;
                    }
                    break;
            }

            // Runs for every action, including hidden ones, so the text always reflects the
            // current value.
            PrecisionValueText = $"{GetValueText(true)} {Unit}";

            ValueChanged += Slider_ValueChanged;
        }

        /// <summary>
        /// Gets the value text without precision.
        /// </summary>
        /// <param name="showPrecision">Indicates whether the precision should be shown or not.</param>
        /// <returns>The value string.</returns>
        private string GetValueText(bool showPrecision)
        {
            if (showPrecision && _precision > -1)
            {
                // Example: precision 2 and value 3.14159 give 3.14; a negative precision falls
                // back to default formatting.
                return string.Format("{0:F" + _precision + "}", Value);
            }
            else
            {
                return Value.ToString();
            }
        }

        /// <summary>
        /// Slider_s the mouse manipulation started.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void  Slider_MouseManipulationStarted(object sender, MouseEventArgs e)
        {
            SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Started);
        }


        /// <summary>
        /// Called when slider value was changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The RoutedEventArgs.</param>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_sliderProcessing)
            {
                // set in process mode don't inform other
                SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Started);
            }

            if (_sliderProcessing)
            {
                SliderManipulationInternal(_manipulationSource, SiERangeManipulation.eSRM_Changed);
            }
        }


        /// <summary>
        /// Slider_s the mouse manipulation completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The RoutedEventArgs.</param>
        private void Slider_MouseManipulationCompleted(object sender, MouseButtonEventArgs e)
        {
            SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eSRM_Completed);
        }

        /// <summary>
        /// slider_s the key manipulation started.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The KeyEventArgs.</param>
        private void Slider_KeyManipulationStarted(object sender, KeyEventArgs e)
        {
            // Arrow, Page Up, Page Down, Home and End keys count as manipulations.
            if (e.Key == Key.Up || e.Key == Key.Right || e.Key == Key.Left || e.Key == Key.Down ||
                e.Key == Key.PageUp || e.Key == Key.PageDown || e.Key == Key.Home || e.Key == Key.End)
            {
                SliderManipulationInternal(SiEManipulationSource.eBMS_Key, SiERangeManipulation.eSRM_Started);
            }
        }

        /// <summary>
        /// Slider_s the key manipulation completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The KeyEventArgs.</param>
        private void Slider_KeyManipulationCompleted(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Right || e.Key == Key.Left || e.Key == Key.Down ||
                e.Key == Key.PageUp || e.Key == Key.PageDown || e.Key == Key.Home || e.Key == Key.End)
            {
                SliderManipulationInternal(SiEManipulationSource.eBMS_Key, SiERangeManipulation.eSRM_Completed);
            }
        }

        public string Unit = string.Empty;
        /// <summary>
        /// Multiplies the default slide bar distance; 2 doubles the pixels needed for a full sweep.
        /// </summary>
        public double _rangeFactor = 1;

        /// <summary>
        /// Slider manipulation method, should only be used if the slider is NOT bound to the property SliderValue because its setter will not trigger
        /// the event SliderValueChanged (as in SiCBindableSliderExternal for example)
        /// For bound sliders the method SliderManupulationExternal should be used. For an usage example look into the implementation of SiCBindableSliderExternal
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="manipulation">The manipulation.</param>
        /// <param name="value">The value.</param>
        public void SliderManupulationExternal(SiEManipulationSource source, SiERangeManipulation manipulation, double value)
        {
            // A NaN value is dropped without an event and leaves the manipulation state unchanged.
            if(double.IsNaN(value))
            {
                return;
            }

            // Setting Value raises ValueChanged, which may already report Changed before the
            // manipulation passed in below is handled.
            Value = value;
            SliderManipulationInternal(source, manipulation);
        }

        /// <summary>
        /// Sliders the manipulation internal.
        /// </summary>
        /// <param name="source">The source: info of the event, for example by mouse maniupulation source is BMS_Mouse</param>
        /// <param name="manipulation"> The manipulation  information: started/ changed/ completed/ failed</param>
        private void SliderManipulationInternal(SiEManipulationSource source, SiERangeManipulation manipulation)
        {
            if (manipulation == SiERangeManipulation.eSRM_Started || manipulation == SiERangeManipulation.eSRM_Completed)
            {
                // Repeated Started or Completed messages are dropped, so each is reported once per
                // manipulation.
                if (manipulation == _lastRangeManipulation)
                {
                    return;
                }
            }

            // Changed is reported only when the value actually differs from the last reported one.
            if (manipulation == SiERangeManipulation.eSRM_Changed && _lastValue == Value)
            {
                return;
            }

            // set the process flag
            if (manipulation == SiERangeManipulation.eSRM_Started)
            {
                IsSlidingActive = true;
            }
            else if (manipulation == SiERangeManipulation.eSRM_Completed)
            {
                IsSlidingActive = false;
                // The source is cleared on Completed; Changed events in between keep the source of
                // the last change.
                _manipulationSource = SiEManipulationSource.eBMS_None;
            }
            else
            {
                _manipulationSource = source;
            }

            PrecisionValueText = $"{GetValueText(true)} {Unit}";

                SiSRangeInfo sri = new SiSRangeInfo();

                sri.m_dMaximum	= Maximum;
                sri.m_dMinimum	= Minimum;
                sri.m_dValue	= Value;

                sri.m_eRangeManipulation = manipulation;

                sri.m_sUnit = Unit;

                // Stored before the validity check, so an invalid info still updates the state
                // used to filter repeats.
                _lastRangeManipulation = manipulation;
                _lastValue = Value;

                if (sri.IsValid())
                {
                    // SetCurrentValue keeps existing bindings on SliderValue instead of replacing
                    // them.
                    SetCurrentValue(SliderValueProperty, sri);

                    if (SliderValueChanged != null)
                    {
                        SliderValueChanged(this, new SiSRangeInfoEventArgs(SliderValue));
                    }
                }
            }

        #endregion Methods
    }
}
