/*
 * A WPF ItemsControl pairs a resize bubble with a slider. It keeps a text field (CurrentText) and
 * an integer value (CurrentValue) in step, and posts a level-2 selection-list message for the
 * SmileLib target each time the value changes or mouse capture ends. OnApplyTemplate finds the
 * template parts, sets the shared SiCFeaturePointModel.Instance as DataContext and subscribes the
 * handlers. The Unloaded and Loaded handlers then take turns detaching and reattaching those
 * subscriptions. The bubble size lives in a static cache shared by all instances: it is read from
 * user configuration when BubbleRealSizeGrid first becomes non-null and written back at
 * application exit if the bubble was dragged. OnPropertyChanged recomputes IsValueOutOfRange
 * whenever the value or either bound changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using VelleVan;
using VelleVan.Consts;
using VelleVan.SiSCommonResourceClasses;
using SiCommonGUI.Helpers;
using SiCommonGUI.Managers;
using FenraNo;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls.SelectionList.SmileDesign
{
    /// <summary>
    /// OnApplyTemplate looks these parts up by the same names. A template that lacks a part, or
    /// supplies it with another type, leaves the matching field null, and every use of those fields
    /// checks for null first.
    /// </summary>
    [TemplatePart(Name = "PART_SmileDesignBubble", Type = typeof(SiCResizeBubble))]
    [TemplatePart(Name = _currentSliderName, Type = typeof(SiCSlider))]
    public class SiCFeaturePointControl : ItemsControl, INotifyPropertyChanged
    {
        #region private

        /// <summary>
        /// Holds the bubble found in the template. It is null until OnApplyTemplate runs, and
        /// SetSize and Current_Exit do nothing with it while it is null.
        /// </summary>
        private SiCResizeBubble _currentResizeBubble;
        /// <summary>
        /// The attribute and the GetTemplateChild call share this constant, so the declared part
        /// name and the looked-up name cannot drift apart.
        /// </summary>
        private const string _currentSliderName = "PART_Slider";
        private SiCSlider _currentSlider;
        /// <summary>
        /// Per-instance flag that makes SetBubbleSize apply the configured size at most once,
        /// however often BubbleRealSizeGrid changes.
        /// </summary>
        private bool _isConfigSizeLoad;
        #endregion


        #region Standard Overrides

        /// <summary>
        /// Wird aufgerufen wenn das control geladen wurde.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call goes first, so the template's visual tree exists before
            // GetTemplateChild searches it.
            base.OnApplyTemplate();

            // Starts the Unloaded/Loaded alternation. Each handler removes itself and arms the
            // other, so only one of the two is subscribed at any time.
            this.Unloaded += OnUnloaded;

            // The 'as' cast yields null when the part is missing or has another type, rather than
            // throwing.
            _currentResizeBubble = GetTemplateChild("PART_SmileDesignBubble") as SiCResizeBubble;
            _currentSlider = GetTemplateChild(_currentSliderName) as SiCSlider;

            if (_currentSlider != null)
            {
                // When mouse capture changes on the slider, OnSliderIsMouseCaptureWithinChanged
                // may post the value marked as MainAccept.
                _currentSlider.IsMouseCaptureWithinChanged += OnSliderIsMouseCaptureWithinChanged;
            }

            // Assigned on every template application. It replaces any DataContext inherited or set
            // from outside, so bindings inside the template resolve against the shared model
            // instance.
            DataContext = SiCFeaturePointModel.Instance;

            // Application.Current is null when no WPF Application object exists, and then no exit
            // hook is installed.
            if (Application.Current != null)
            {
                // The exit hook is where a dragged bubble size gets persisted.
                Application.Current.Exit += Current_Exit;
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn das control entladen wurde.
        /// </summary>
        /// <param name="sender">Wer hat es ausgelöst.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The handlers are added again when the control is loaded again.
            Unloaded -= OnUnloaded;
            // Removing before adding means repeated unloads still leave exactly one Loaded
            // subscription.
            Loaded -= OnLoaded;
            Loaded += OnLoaded;

            // Detaching here stops an unloaded control from posting messages for slider capture
            // changes. OnLoaded reattaches the handler.
            if (_currentSlider != null)
            {
                _currentSlider.IsMouseCaptureWithinChanged -= OnSliderIsMouseCaptureWithinChanged;
            }
            
            // Unsubscribing means the exit hook does not save the size for a control that is not
            // loaded. OnLoaded restores the subscription.
            if (Application.Current != null)
            {
                Application.Current.Exit -= Current_Exit;
            }
           

        }

        /// <summary>
        /// Wird aufgerufen wenn das control nach dem Entladen wieder geladen wurde.
        /// </summary>
        /// <param name="sender">Wer hat es ausgelöst.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The mirror of OnUnloaded: it disarms Loaded and rearms Unloaded with the same
            // remove-then-add guard against duplicates.
            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;
            Unloaded += OnUnloaded;

            if (_currentSlider != null)
            {
                // The remove-then-add pair makes this idempotent: the slider handler is attached
                // exactly once, whether or not it was still attached.
                _currentSlider.IsMouseCaptureWithinChanged -= OnSliderIsMouseCaptureWithinChanged;
                _currentSlider.IsMouseCaptureWithinChanged += OnSliderIsMouseCaptureWithinChanged;
            }

            if (Application.Current != null)
            {
                // The same remove-then-add pattern keeps a single exit subscription across
                // repeated load cycles.
                Application.Current.Exit -= Current_Exit;
                Application.Current.Exit += Current_Exit;
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn sich der Status IsMouseCapturedWithin ändert.
        /// </summary>
        /// <param name="sender">Wer hat es ausgelöst.</param>
        /// <param name="e">Ereignisargumente.</param>
        private void OnSliderIsMouseCaptureWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //Wenn nur mehr kein Mouse fokussiert ist, wird die Abmessungsänderung an den WFASelectionList gesendet.
            if (!IsMouseCaptureWithin)
            {
                // The test just above reads this control's own IsMouseCaptureWithin, not
                // e.NewValue. The message is therefore posted only when no element inside the
                // control still holds mouse capture, for example when a slider drag ends.
                SiSMessageWFASelectionListData sendData =
                    new SiSMessageWFASelectionListData();
                // Every message built in this class uses the SmileLib selection target key.
                sendData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SmileLib);
                sendData.m_FeaturePointInfo = new SiSFeaturePointInfo();
                // The feature point is set to None. Of the feature point info, only
                // m_InterocularDistance is filled in.
                sendData.m_FeaturePointInfo.m_eFeaturePoint = SiEFeaturePoint.None;

                // A snapshot of the current dependency property values. The range is read at the
                // moment capture ends, not taken from the last message.
                SiSRangeInfo sliderValue = new SiSRangeInfo();
                sliderValue.m_dValue = CurrentValue;
                sliderValue.m_dMinimum = Minimum;
                sliderValue.m_dMaximum = Maximum;
                sliderValue.m_iPrecision = PrecisionValue;
                // Only this path marks the range as MainAccept. CurrentValueChanged posts without
                // setting m_eRangeManipulation, and the SliderValue setter passes on whatever
                // manipulation the assigned value carries.
                sliderValue.m_eRangeManipulation = SiERangeManipulation.MainAccept;

                sendData.m_FeaturePointInfo.m_InterocularDistance = sliderValue;
                SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(sendData);
                // The message is posted directly from the capture-change handler and the result is
                // not checked.
                message.Post();
            }
        }

        /// <summary>
        /// Statischer Konstruktor.
        /// </summary>
        static SiCFeaturePointControl()
        {
            //the element rendered on the screen and the element holding the ressize bubble
            BubbleRealSizeGridProperty = DependencyProperty.Register("BubbleRealSizeGrid", typeof(FrameworkElement), typeof(SiCFeaturePointControl),
                new FrameworkPropertyMetadata(null, BubbleRealSizeGridChanged));

            // The C# field is spelled RangeInfoInterocularDistancerProperty, but the registered
            // name is "RangeInfoInterocularDistance", and that registered name is what XAML
            // bindings use.
            RangeInfoInterocularDistancerProperty = DependencyProperty.Register("RangeInfoInterocularDistance",
                typeof (SiSRangeInfo), typeof(SiCFeaturePointControl), new PropertyMetadata(new SiSRangeInfo()));

            // Defaults to Collapsed, so neither UnitChanged nor CurrentValueChanged appends the
            // unit to CurrentText until this is set to Visible.
            UnitInSliderTextBoxVisibilityProperty = DependencyProperty.Register("UnitInSliderTextBoxVisibility",
                typeof(Visibility), typeof(SiCFeaturePointControl), new FrameworkPropertyMetadata(Visibility.Collapsed));

            // The default is an empty string. CurrentTextChanged passes Unit to IndexOf, and for
            // an empty string IndexOf returns 0, which the '> 0' check there treats as no unit to
            // strip.
            UnitProperty = DependencyProperty.Register("Unit",
                typeof (string), typeof(SiCFeaturePointControl), new PropertyMetadata(string.Empty, UnitChanged));

            // The default precision of 0 makes CurrentTextCoerceValue cut everything from the
            // decimal separator onward.
            PrecisionValuetProperty = DependencyProperty.Register("PrecisionValue",
                typeof (int), typeof(SiCFeaturePointControl), new PropertyMetadata(0));

            ShowInterocularDistanceSliderProperty = DependencyProperty.Register("ShowInterocularDistanceSlider",
                typeof(bool), typeof(SiCFeaturePointControl), new PropertyMetadata(false));

            // No callback is registered here. OnPropertyChanged overwrites this property whenever
            // CurrentValue, Minimum or Maximum changes.
            IsValueOutOfRangeProperty = DependencyProperty.Register("IsValueOutOfRange",
                typeof (bool), typeof(SiCFeaturePointControl), new FrameworkPropertyMetadata(false));

            // WPF runs the coerce callback before storing the value, so CurrentTextChanged only
            // ever sees text that is already sign-adjusted and truncated to PrecisionValue.
            CurrentTextProperty = DependencyProperty.Register("CurrentText",
                typeof(string), typeof(SiCFeaturePointControl),
                new FrameworkPropertyMetadata(string.Empty, CurrentTextChanged, CurrentTextCoerceValue));

            // CurrentValue is an int while Minimum and Maximum are doubles, so text such as "12.7"
            // ends up as 12 through the cast in CurrentTextChanged.
            CurrentValueProperty = DependencyProperty.Register("CurrentValue",
                typeof(int), typeof(SiCFeaturePointControl),
                new FrameworkPropertyMetadata(0, CurrentValueChanged));

            MinimumProperty = DependencyProperty.Register("Minimum",
                typeof(double), typeof(SiCFeaturePointControl), new FrameworkPropertyMetadata(0.0));

            // With the defaults the range is 0 to 1, so any CurrentValue above 1 sets
            // IsValueOutOfRange until real bounds are assigned.
            MaximumProperty = DependencyProperty.Register("Maximum",
                typeof(double), typeof(SiCFeaturePointControl), new FrameworkPropertyMetadata(1.0));

            FeaturePointHeaderProperty = DependencyProperty.Register("FeaturePointHeader",
                typeof (string), typeof(SiCFeaturePointControl), new PropertyMetadata(null));

            FeaturePointHelpTextProperty = DependencyProperty.Register("FeaturePointHelpText",
                typeof(string), typeof(SiCFeaturePointControl), new UIPropertyMetadata(null));

            // The Show* flags registered from here on have no callbacks, and no method of this
            // class reads them.
            ShowLeftCornerOfEyeProperty = DependencyProperty.Register("ShowLeftCornerOfEye",
                typeof(bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowRightCornerOfEyeProperty = DependencyProperty.Register("ShowRightCornerOfEye",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowTipOfNoseProperty = DependencyProperty.Register("ShowTipOfNose",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowLeftEarlobeProperty = DependencyProperty.Register("ShowLeftEarlobe",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowRightEarlobeProperty = DependencyProperty.Register("ShowRightEarlobe",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowLeftCornerOfMouthProperty = DependencyProperty.Register("ShowLeftCornerOfMouth",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));
            ShowRightCornerOfMouthProperty = DependencyProperty.Register("ShowRightCornerOfMouth",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowUpperLipHalfProperty = DependencyProperty.Register("ShowUpperLipHalf",
                typeof (bool), typeof(SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowLowerLipHalfProperty = DependencyProperty.Register("ShowLowerLipHalf",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowUpperLipQuarterProperty = DependencyProperty.Register("ShowUpperLipQuarter",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowLowerLipQuarterProperty = DependencyProperty.Register("ShowLowerLipQuarter",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowUpperLipThreeQuarterProperty = DependencyProperty.Register("ShowUpperLipThreeQuarter",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowLowerLipThreeQuarterProperty = DependencyProperty.Register("ShowLowerLipThreeQuarter",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowLeftSideOfFaceProperty = DependencyProperty.Register("ShowLeftSideOfFace",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowRightSideOfFaceProperty = DependencyProperty.Register("ShowRightSideOfFace",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowChinProperty = DependencyProperty.Register("ShowChin",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            ShowInterocularDistanceProperty = DependencyProperty.Register("ShowInterocularDistance",
                typeof (bool), typeof (SiCFeaturePointControl), new UIPropertyMetadata(false));

            // Points the default style key at this type, so the theme style registered for
            // SiCFeaturePointControl supplies the template that OnApplyTemplate searches.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCFeaturePointControl),
                new FrameworkPropertyMetadata(typeof(SiCFeaturePointControl)));
        }

        #endregion

        /// <summary>
        /// Dependency Property für das Element, das auf dem Screen gerendert wull & das Element, das über die Resizing Bubble behindert wird.
        /// </summary>
        public static readonly DependencyProperty BubbleRealSizeGridProperty;

        /// <summary>
        /// Setting this to a non-null element triggers the one-time size load. At application exit,
        /// the RenderSize of this element, not of the bubble, is what gets saved.
        /// </summary>
        public FrameworkElement BubbleRealSizeGrid
        {
            get { return (FrameworkElement)GetValue(BubbleRealSizeGridProperty); }
            set { SetValue(BubbleRealSizeGridProperty, value); }
        }

        /// <summary>
        /// Handles any change to the Bubble Size Grid property.
        /// </summary>
        /// <param name="sender">Instance of this class</param>
        /// <param name="args">Event Args</param>
        private static void BubbleRealSizeGridChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback is registered only on this type, so the cast yields this control.
            var target = sender as SiCFeaturePointControl;
            if (args.NewValue != null)
            {
                // Assigning null never loads a size. A non-null value defers to SetBubbleSize,
                // whose flag stops any repeat.
                target.SetBubbleSize();
            }
        }

        /// <summary>
        /// Sets the bubble size from config data.
        /// </summary>
        private void SetBubbleSize()
        {
            // The flag is set before the size is applied and is never reset. The bubble must
            // therefore already have been found by OnApplyTemplate when BubbleRealSizeGrid first
            // gets a value, or SetSize skips it and the configured size is not applied to this
            // instance later.
            if(!_isConfigSizeLoad)
            {
                _isConfigSizeLoad = true;
                // LoadSize returns the static cache once it is filled, so the configuration is
                // read only by the first control that gets here.
                Size sizeFromConfig = LoadSize();
                SetSize(sizeFromConfig);
            }
        }

        /// <summary>
        /// Note the field name ends in "Distancer", while the registered property name does not.
        /// </summary>
        public static readonly DependencyProperty RangeInfoInterocularDistancerProperty;

        public SiSRangeInfo RangeInfoInterocularDistance
        {
            get { return (SiSRangeInfo) GetValue(RangeInfoInterocularDistancerProperty); }
            set { SetValue(RangeInfoInterocularDistancerProperty, value); }
        }

        /// <summary>
        /// Backing field for SliderValue. Unlike the dependency properties, changes to it are
        /// announced through INotifyPropertyChanged.
        /// </summary>
        private SiSRangeInfo sliderValue = new SiSRangeInfo();
        public SiSRangeInfo SliderValue
        {
            get { return sliderValue; }
            set
            {
                // Assigning a value that the != operator considers equal does nothing: no
                // notification and no message.
                if (sliderValue != value)
                {
                    sliderValue = value;
                    InvokePropertyChanged(new PropertyChangedEventArgs("SliderValue"));

                    // Values whose manipulation is None update bindings but post nothing. Any
                    // other manipulation sends the assigned range unchanged.
                    if (SliderValue.m_eRangeManipulation != SiERangeManipulation.None)
                    {
                        SiSMessageWFASelectionListData sendData = 
                            new SiSMessageWFASelectionListData();
                        sendData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SmileLib);
                        sendData.m_FeaturePointInfo = new SiSFeaturePointInfo();
                        sendData.m_FeaturePointInfo.m_eFeaturePoint = SiEFeaturePoint.None;
                        // The message carries the SliderValue object itself, so m_dValue, the
                        // bounds, the precision and the manipulation all come from the caller.
                        sendData.m_FeaturePointInfo.m_InterocularDistance = SliderValue;
                        SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(sendData);
                        message.Post();
                    }
                }
            }
        }


        /// <summary>
        /// Dependency property fuer das Unit in der SliderTextBox.
        /// </summary>
        public static readonly DependencyProperty UnitInSliderTextBoxVisibilityProperty;
        
        /// <summary>
        /// These attributes expose the property in a designer property grid under the shown
        /// category and description. They have no effect at run time.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Steuert ob das Unit im SliderTextBox sichtbar sein soll")]
        public Visibility UnitInSliderTextBoxVisibility
        {
            get { return (Visibility)GetValue(UnitInSliderTextBoxVisibilityProperty); }
            set { SetValue(UnitInSliderTextBoxVisibilityProperty, value); }
        }

        /// <summary>
        /// Dependency property fuer das Unit.
        /// </summary>
        public static readonly DependencyProperty UnitProperty;

        /// <summary>
        /// Unit is appended to CurrentText when UnitInSliderTextBoxVisibility is Visible, and
        /// stripped again before CurrentTextChanged parses the text.
        /// </summary>
        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        /// Eventhandler function when Unit changed.
        /// </summary>
        /// <param name="sender">this control</param>
        /// <param name="args">DependencyPropertyChangedEventArgs</param>
        private static void UnitChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Nothing is appended unless the unit is meant to show inside the slider text box.
            var target = sender as SiCFeaturePointControl;
            if (target == null || target.UnitInSliderTextBoxVisibility != Visibility.Visible)
            {
                return;
            }

            // A null text, or a non-string new unit, leaves CurrentText untouched.
            if (target.CurrentText == null || !(args.NewValue is string))
            {
                return;
            }

            // Containment guards against appending twice. Because every string contains the empty
            // string, setting Unit to "" also returns here.
            if (target.CurrentText.Contains(args.NewValue as string))
            {
                return;
            }

            // Example: CurrentText "12" and Unit "mm" give "12 mm". That assignment is coerced and
            // then parsed by CurrentTextChanged, which strips the unit and sees 12 again.
            target.CurrentText = target.CurrentText + " " + args.NewValue;
        }


        /// <summary>
        /// Dependency property für die Precision.
        /// </summary>
        public static readonly DependencyProperty PrecisionValuetProperty;

        /// <summary>
        /// The number of decimal places CurrentTextCoerceValue keeps in CurrentText. It is also
        /// copied into m_iPrecision of posted ranges.
        /// </summary>
        public int PrecisionValue
        {
            get { return (int) GetValue(PrecisionValuetProperty); }
            set { SetValue(PrecisionValuetProperty, value); }
        }

        /// <summary>
        /// Dependency property für die ShowInterocularDistanceSlider.
        /// </summary>
        public static readonly DependencyProperty ShowInterocularDistanceSliderProperty;

        /// <summary>
        /// A stored flag only. Nothing in this class reads it.
        /// </summary>
        public bool ShowInterocularDistanceSlider
        {
            get
            {
                return (bool) GetValue(ShowInterocularDistanceSliderProperty);
            }
            set
            {
                SetValue(ShowInterocularDistanceSliderProperty, value);
            }
        }

        /// <summary>
        /// Dependency property für die IsValueOutOfRange.
        /// </summary>
        public static readonly DependencyProperty IsValueOutOfRangeProperty;

        /// <summary>
        /// A public setter exists, but OnPropertyChanged overwrites any assigned value the next
        /// time CurrentValue, Minimum or Maximum changes.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Prüft ob CurrentValue außer Reichweite ist.")]

        public bool IsValueOutOfRange
        {
            get { return (bool)GetValue(IsValueOutOfRangeProperty); }
            set { SetValue(IsValueOutOfRangeProperty, value); }
        }

        /// <summary>
        /// Dependency property für den CurrentText.
        /// </summary>
        public static readonly DependencyProperty CurrentTextProperty;

        /// <summary>
        /// Two-way link with CurrentValue: parsed text updates CurrentValue, and a changed
        /// CurrentValue rewrites this text.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt den aktuellen Wert der Slider TextBox an.")]
        public string CurrentText
        {
            get
            {
                return (string) GetValue(CurrentTextProperty);
            }
            set
            {
                SetValue(CurrentTextProperty, value);
            }
        }

        /// <summary>
        /// PropertyChangedEventHandler bei CurrentText-Änderung.
        /// </summary>
        /// <param name="sender">Das Control das den Event ausgelöst hat.</param>
        /// <param name="args">Event Argumente.</param>
        private static void CurrentTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The target is needed only for its Unit, which is stripped before parsing.
            var target = sender as SiCFeaturePointControl;

            // NaN marks "not parsed" for both the old and the new text.
            double oldTextDoubleValue = double.NaN;
            double newTextDoubleValue = double.NaN;
            bool parseSuccessNew = false;
            bool parseSuccessOld = false;

            string oldValueString;
            string newValueString;

            if (args.NewValue != null)
            {
                newValueString = args.NewValue.ToString();
                // The unit is stripped only when it appears after the first character. Example:
                // "12.5 mm" with Unit "mm" gives index 5, then Remove and Trim give "12.5". Text
                // that starts with the unit is parsed as it is.
                int unitStartIndex = newValueString.IndexOf(target.Unit);
                if (unitStartIndex > 0)
                {
                    newValueString = newValueString.Remove(unitStartIndex);
                    newValueString = newValueString.Trim();
                }

                // TryParse reads both ',' and '.' as the decimal separator.
                parseSuccessNew = double.TryParse(newValueString.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out newTextDoubleValue);
            }

            if (args.OldValue != null)
            {
                oldValueString = args.OldValue.ToString();
                int unitStartIndex = oldValueString.IndexOf(target.Unit);
                if (unitStartIndex > 0)
                {
                    oldValueString = oldValueString.Remove(unitStartIndex);
                    oldValueString = oldValueString.Trim();
                }

                // The old text is parsed the same way, because the check below needs to know
                // whether it held a fraction.
                parseSuccessOld = double.TryParse(oldValueString.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out oldTextDoubleValue);
            }

            // Text that does not parse, such as "" or "abc", leaves CurrentValue unchanged and so
            // posts no message.
            if (parseSuccessNew && !double.IsNaN(newTextDoubleValue))
            {
                // Keeps a half-typed decimal from resetting the value. Example: old "12.5", new
                // "12." parses to 12, which is a whole number, and the text contains ".", so the
                // method returns without touching CurrentValue. A new "12" with no separator
                // passes through and sets 12.
                if (parseSuccessOld && oldTextDoubleValue != double.NaN && oldTextDoubleValue != Math.Floor(oldTextDoubleValue)
                    && newTextDoubleValue == Math.Floor(newTextDoubleValue))
                {
                    if (args.NewValue.ToString().Contains(",") || args.NewValue.ToString().Contains("."))
                    {
                        return;
                    }
                }

                // The cast truncates toward zero: 12.7 becomes 12 and -3.9 becomes -3. If the
                // integer differs from CurrentValue, CurrentValueChanged rewrites CurrentText to
                // the bare integer, so typing "13.5" over a value of 12 leaves "13" in the text.
                // If it is equal, no change is raised and the fractional text stays.
                target.CurrentValue = (int)newTextDoubleValue;
            }
        }

        /// <summary>
        /// Coerce callback für CurrentText.
        /// </summary>
        /// <param name="sender">Das Control dem das DependencyProperty CurrentText gehört.</param>
        /// <param name="baseValue">Aktueller Wert der Eigenschaft.</param>
        /// <returns>Den Wert oder den korrigierten Wert.</returns>
        private static object CurrentTextCoerceValue(DependencyObject sender, object baseValue)
        {
            // Non-string values are returned unchanged.
            var value = baseValue;
            var target = sender as SiCFeaturePointControl;

            //TextBox.Text
            if (baseValue is string)
            {
                //logic to check all symbols for right number format.

                string separator = string.Empty;
                string maxNumber = baseValue.ToString();

                // When the text has both a comma and a dot, the comma wins as the separator.
                if (maxNumber.Contains(","))
                {
                    separator = ",";
                }
                else if (maxNumber.Contains("."))
                {
                    separator = ".";
                }

                // Negativ Zahlen immer ohne negative apart behandel
                if (maxNumber.Contains("-"))
                {
                    // Every '-' is removed wherever it stands. One leading '-' comes back only
                    // when Minimum is negative. Example: "-5" with Minimum 0 becomes "5"; "5-"
                    // with Minimum -10 becomes "-5".
                    var tempValue = maxNumber.Replace("-", "");
                    value = tempValue;
                    if (target.Minimum < 0)
                    {
                        value = tempValue.Insert(0, "-");
                    }
                    // From here on, the truncation works on the sign-adjusted text.
                    maxNumber = (string)value;
                }

                if (!string.IsNullOrEmpty(separator))
                {
                    // The separator found earlier is still present, because only '-' characters
                    // were removed.
                    int indexSeparator = maxNumber.IndexOf(separator);

                    if (target.PrecisionValue == 0)
                    {
                        // With precision 0, everything from the separator on is dropped: "12.7"
                        // becomes "12" and "12," becomes "12".
                        value = maxNumber.Substring(0, indexSeparator);
                    }
                    else if (indexSeparator + target.PrecisionValue + 1 <= maxNumber.Length)
                    {
                        // Keeps PrecisionValue digits after the separator. Example: precision 2
                        // and "3.14159" give index 1, and 1+2+1=4 ≤ 7, so the text becomes "3.14".
                        // "3.1" gives 4 > 3 and stays as it is.
                        maxNumber = maxNumber.Substring(0, indexSeparator + target.PrecisionValue + 1);
                        
                        double parsed;
                        // This TryParse uses the current culture, unlike the invariant parse in
                        // CurrentTextChanged. If it fails, the value keeps its earlier form: the
                        // original or sign-adjusted text, untruncated.
                        var isParseSucceed = double.TryParse(maxNumber, out parsed);

                        if (isParseSucceed)
                        {
                            value = maxNumber;
                        }
                    }
                }
            }

            // Whatever is returned here is the stored value that CurrentTextChanged then receives
            // as NewValue.
            return value;
        }

        /// <summary>
        /// Dependency property für den CurrentValue.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty;

        /// <summary>
        /// CurrentValue is not clamped to Minimum or Maximum. Leaving the range only sets
        /// IsValueOutOfRange.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt den aktuellen Wert des Sliders an.")]
        public int CurrentValue
        {
            get
            {
                return (int)GetValue(CurrentValueProperty);
            }
            set
            {
                SetValue(CurrentValueProperty, value);
            }
        }

        /// <summary>
        /// PropertyChangedEventHandler bei CurrentValue-Änderung.
        /// </summary>
        /// <param name="sender">Das Control das den Event ausgelöst hat.</param>
        /// <param name="args">Event Argumente.</param>
        private static void CurrentValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // WPF raises this callback only when the stored value actually changed.
            if (args.NewValue != args.OldValue)
            {
                var target = sender as SiCFeaturePointControl;

                // A message is posted on every value change, whether it comes from parsed text or
                // from a direct assignment, for example through a binding.
                SiSMessageWFASelectionListData sendData = new SiSMessageWFASelectionListData();
                sendData.selectionListKey = new SiCSelectionListKey(SiESelectionTarget.SmileLib);
                sendData.m_FeaturePointInfo = new SiSFeaturePointInfo();
                sendData.m_FeaturePointInfo.m_eFeaturePoint = SiEFeaturePoint.None;

                SiSRangeInfo sliderValue = new SiSRangeInfo();
                // The new int is unboxed and widened into the double m_dValue. The bounds and the
                // precision come from the control's current properties.
                sliderValue.m_dValue = (int)args.NewValue;
                sliderValue.m_dMinimum = target.Minimum;
                sliderValue.m_dMaximum = target.Maximum;
                sliderValue.m_iPrecision = target.PrecisionValue;

                sendData.m_FeaturePointInfo.m_InterocularDistance = sliderValue;
                SiCAPIMessageWFASelectionListLevel2 message = new SiCAPIMessageWFASelectionListLevel2(sendData);
                message.Post();

                // Rewriting the text re-enters CurrentTextChanged. Example: value 13 with a
                // visible unit "mm" gives "13 mm", which parses back to 13, equal to CurrentValue,
                // so the cycle stops.
                if (target.UnitInSliderTextBoxVisibility == Visibility.Visible)
                {
                    target.CurrentText = args.NewValue.ToString() + " " + target.Unit;
                }
                else
                {
                    // Without a visible unit the text is just the integer, which drops any
                    // fraction the user had typed.
                    target.CurrentText = args.NewValue.ToString();
                }
            }
        }

        /// <summary>
        /// Dependency property für den Wert Minimum.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty;

        /// <summary>
        /// Minimum also decides whether CurrentTextCoerceValue keeps a leading minus sign, and it
        /// is sent with each posted range.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt den minimalen Wert des Sliders an.")]
        public double Minimum
        {
            get
            {
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Dependency property für den Wert Maximum.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty;

        /// <summary>
        /// Maximum is used only for the out-of-range check and in posted ranges. Nothing clamps
        /// CurrentValue to it.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt den Maximalwert des Sliders an.")]
        public double Maximum
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Dependency property für den Text des kleinen Symbols.
        /// </summary>
        public static readonly DependencyProperty FeaturePointHeaderProperty;

        /// <summary>
        /// A plain stored string with no callback.
        /// </summary>
        public string FeaturePointHeader
        {
            get { return (string) GetValue(FeaturePointHeaderProperty); }
            set { SetValue(FeaturePointHeaderProperty, value); }
        }

        /// <summary>
        /// Dependency property für den festgelegten Hilfetext.
        /// </summary>
        public static readonly DependencyProperty FeaturePointHelpTextProperty;

        /// <summary>
        /// A plain stored string with no callback.
        /// </summary>
        public string FeaturePointHelpText
        {
            get { return (string)GetValue(FeaturePointHelpTextProperty); }
            set { SetValue(FeaturePointHelpTextProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLeftCornerOfEyeProperty;

        /// <summary>
        /// Like the other Show* flags below, this one is only stored. No method of this class reads
        /// it.
        /// </summary>
        public bool ShowLeftCornerOfEye
        {
            get { return (bool) GetValue(ShowLeftCornerOfEyeProperty); }
            set { SetValue(ShowLeftCornerOfEyeProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowRightCornerOfEyeProperty;

        public bool ShowRightCornerOfEye
        {
            get { return (bool)GetValue(ShowRightCornerOfEyeProperty); }
            set { SetValue(ShowRightCornerOfEyeProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowTipOfNoseProperty;

        public bool ShowTipOfNose
        {
            get { return (bool)GetValue(ShowTipOfNoseProperty); }
            set { SetValue(ShowTipOfNoseProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLeftEarlobeProperty;

        public bool ShowLeftEarlobe
        {
            get { return (bool)GetValue(ShowLeftEarlobeProperty); }
            set { SetValue(ShowLeftEarlobeProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowRightEarlobeProperty;

        public bool ShowRightEarlobe
        {
            get { return (bool)GetValue(ShowRightEarlobeProperty); }
            set { SetValue(ShowRightEarlobeProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLeftCornerOfMouthProperty;

        public bool ShowLeftCornerOfMouth
        {
            get { return (bool)GetValue(ShowLeftCornerOfMouthProperty); }
            set { SetValue(ShowLeftCornerOfMouthProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowRightCornerOfMouthProperty;

        public bool ShowRightCornerOfMouth
        {
            get { return (bool)GetValue(ShowRightCornerOfMouthProperty); }
            set { SetValue(ShowRightCornerOfMouthProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowUpperLipHalfProperty;

        public bool ShowUpperLipHalf
        {
            get { return (bool)GetValue(ShowUpperLipHalfProperty); }
            set { SetValue(ShowUpperLipHalfProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLowerLipHalfProperty;

        public bool ShowLowerLipHalf
        {
            get { return (bool)GetValue(ShowLowerLipHalfProperty); }
            set { SetValue(ShowLowerLipHalfProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowUpperLipQuarterProperty;

        public bool ShowUpperLipQuarter
        {
            get { return (bool)GetValue(ShowUpperLipQuarterProperty); }
            set { SetValue(ShowUpperLipQuarterProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLowerLipQuarterProperty;

        public bool ShowLowerLipQuarter
        {
            get { return (bool)GetValue(ShowLowerLipQuarterProperty); }
            set { SetValue(ShowLowerLipQuarterProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowUpperLipThreeQuarterProperty;

        public bool ShowUpperLipThreeQuarter
        {
            get { return (bool)GetValue(ShowUpperLipThreeQuarterProperty); }
            set { SetValue(ShowUpperLipThreeQuarterProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLowerLipThreeQuarterProperty;

        public bool ShowLowerLipThreeQuarter
        {
            get { return (bool)GetValue(ShowLowerLipThreeQuarterProperty); }
            set { SetValue(ShowLowerLipThreeQuarterProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowLeftSideOfFaceProperty;

        public bool ShowLeftSideOfFace
        {
            get { return (bool)GetValue(ShowLeftSideOfFaceProperty); }
            set { SetValue(ShowLeftSideOfFaceProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowRightSideOfFaceProperty;

        public bool ShowRightSideOfFace
        {
            get { return (bool)GetValue(ShowRightSideOfFaceProperty); }
            set { SetValue(ShowRightSideOfFaceProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowChinProperty;

        public bool ShowChin
        {
            get { return (bool)GetValue(ShowChinProperty); }
            set { SetValue(ShowChinProperty, value); }
        }

        /// <summary>
        /// Dependency property das angibt ob die Zusatzfunktion SliderVisibility aktiviert wird.
        /// </summary>
        public static readonly DependencyProperty ShowInterocularDistanceProperty;

        public bool ShowInterocularDistance
        {
            get { return (bool)GetValue(ShowInterocularDistanceProperty); }
            set { SetValue(ShowInterocularDistanceProperty, value); }
        }

        /// <summary>
        /// Within this class, only the SliderValue setter raises this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn the call into a null invocation.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, args);
            }
        }

        /// <summary>
        /// Default size;
        /// </summary>
        private static readonly Size DefaultSize = new Size(400, 500);

        /// <summary>
        /// Last set size.
        /// </summary>
        private static Size _lastSize = Size.Empty;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base call first lets the normal dependency property processing finish before the
            // derived flag is recomputed.
            base.OnPropertyChanged(e);

            // Matching is done on the registered property name, so a renamed registration would
            // have to be updated here as well.
            var propertyName = e.Property.Name;

            if ((propertyName.Equals("CurrentValue")
                || propertyName.Equals("Minimum")
                || propertyName.Equals("Maximum")))
            {
                // The bounds are inclusive. Example: with the default range 0 to 1, CurrentValue 1
                // is in range and 5 is out. Setting IsValueOutOfRange raises this method again
                // under another name, so there is no recursion.
                IsValueOutOfRange = CurrentValue < Minimum || CurrentValue > Maximum;
            }
        }

        /// <summary>
        /// Handles the Exit event of the Current control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ExitEventArgs"/> instance containing the event data.</param>
        private void Current_Exit(object sender, ExitEventArgs e)
        {
            // The size is saved only when a grid is set, the bubble exists and the bubble reports
            // having been dragged. Otherwise the configuration is left untouched at exit.
            if (BubbleRealSizeGrid != null && _currentResizeBubble != null && _currentResizeBubble.IsDragged)
            {
                // SaveSize writes only if this size differs from the cached one.
                SaveSize(BubbleRealSizeGrid.RenderSize);
            }
        }

        /// <summary>
        /// Loads the size.
        /// </summary>
        /// <returns>
        /// Size.
        /// </returns>
        private static Size LoadSize()
        {
            // Any exception while reading the configuration falls back to DefaultSize.
            try
            {
                // _lastSize is static, so the first call fills the cache and every later control
                // reuses it without reading the configuration again. SaveSize also updates this
                // cache.
                if (_lastSize.IsEmpty)
                {
                    Size configSize = SiCConfigSizeHelper.LoadSizeFromConfigurationManager(DefaultSize,
                        SiCConfigurationManager.SiEConfigScope.User,
                        SiCConfigurationManager.SiEConfigSection.SmileDesignView);

                    _lastSize = configSize;

                    // A successful load is cached even when it equals the default.
                    return _lastSize;
                }
                else
                {
                    return _lastSize;
                }
            }
            catch
            {
                // The failure is cached as DefaultSize, so later calls return that without
                // retrying the configuration.
                _lastSize = DefaultSize;

                return _lastSize;
            }
        }

        /// <summary>
        /// Saves the size.
        /// </summary>
        /// <param name="size">The size.</param>
        private static void SaveSize(Size size)
        {
            //Save size only if it different from the last set size.
            if (size != _lastSize)
            {
                // The cache is updated before the write, and exceptions from SaveSize are not
                // caught here, so they reach the Exit handler.
                _lastSize = size;

                SiCConfigSizeHelper.SaveSize(_lastSize,
                    SiCConfigurationManager.SiEConfigScope.User,
                    SiCConfigurationManager.SiEConfigSection.SmileDesignView);
            }
        }

        /// <summary>
        /// Sets the size.
        /// </summary>
        /// <param name="size">
        /// The size.
        /// </param>
        private void SetSize(Size size)
        {
            // Without a bubble from the template the size is not applied, and SetBubbleSize will
            // not try again for this instance.
            if (_currentResizeBubble != null)
            {
                _currentResizeBubble.SetRealSize(size, false);
            }
        }
    }
}
