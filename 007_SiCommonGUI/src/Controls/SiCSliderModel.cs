/*
 * Holds a slider's range state (limits, steps, value, unit and formatted text) as a notifying
 * model, and turns user manipulation of bound RangeBase controls into SliderValueChanged
 * notifications that carry SiSRangeInfo. Range messages arrive through SiIDataMerger.Update into
 * SetupSlider, which applies them while muting the slider's own change events. The ConnectModel
 * attached property ties a RangeBase to a SiCSliderModel that is its DataContext. It binds the
 * model's properties, hooks mouse, key and value events, and reconnects when the DataContext
 * changes. All those events funnel into SliderManipulationInternal, which filters duplicates and
 * tracks whether a manipulation is in progress.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using VelleVan.Consts;
using FenraNo.Base;
using VelleVan.DataUtils;
using System.Windows.Controls;
using System.Windows.Data;
using SiCommonGUI.Controls.Enums;

namespace SiCommonGUI.Controls
{
    public class SiCSliderModel : SiCItemNotifyObject, SiIDataMerger
    {
        #region MemberVariables
        /// <summary>
        /// Number of decimals used to format the value; a value of -1 or below falls back to plain
        /// ToString(). It starts at 0, so until a message sets it, values are shown with no
        /// decimals.
        /// </summary>
        private int _precision;
        private string _precisionText;
        private double _minimum;
        private double _maximum;
        private double _smallChange;
        private double _largeChange;
        private double _tickFrequency;
        private double _value;

        /// <summary>
        /// Appended after the formatted value in PrecisionText; it is replaced or cleared by every
        /// add or update message.
        /// </summary>
        public string Unit = string.Empty;
        #endregion
        #region Properties
        public string PrecisionText
        {
            get { return _precisionText; }
            set
            {
                if (_precisionText != value)
                {
                    _precisionText = value;
                    OnPropertyChanged("PrecisionText");
                }
            }
        }

        /// <summary>
        /// This setter and the ones after it raise PropertyChanged only when the new value differs,
        /// so repeated messages with equal values cause no change notification.
        /// </summary>
        public double Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum != value)
                {
                    _minimum = value;
                    OnPropertyChanged("Minimum");
                }
            }
        }

        public double Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum != value)
                {
                    _maximum = value;
                    OnPropertyChanged("Maximum");
                }
            }
        }

        public double SmallChange
        {
            get { return _smallChange; }
            set
            {
                if (_smallChange != value)
                {
                    _smallChange = value;
                    OnPropertyChanged("SmallChange");
                }
            }
        }

        public double LargeChange
        {
            get { return _largeChange; }
            set
            {
                if (_largeChange != value)
                {
                    _largeChange = value;
                    OnPropertyChanged("LargeChange");
                }
            }
        }

        public double TickFrequency
        {
            get { return _tickFrequency; }
            set
            {
                if (_tickFrequency != value)
                {
                    _tickFrequency = value;
                    OnPropertyChanged("TickFrequency");
                }
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// The last manipulation kind that passed the filters in SliderManipulationInternal. Before
        /// any notification has been sent, it reads as -1 cast to the enum.
        /// </summary>
        public SiERangeManipulation LastRangeManipulation
        {
            get
            {
                return _lastRangeManipulation;
            }
        }

        /// <summary>
        /// True between a sent eManipulationStarted and the next sent eManipulationCompleted.
        /// SetupSlider ignores incoming messages while it is set.
        /// </summary>
        public bool IsSlidingActive
        {
            get { return _sliderProcessing; }
        }
        #endregion

        #region Slider handling

        /// <summary>
        /// Adds this model's handlers to a control. Each call adds them again, so UpdateConnection
        /// checks _connectedSlider before calling this, which keeps notifications from being
        /// duplicated.
        /// </summary>
        public void RegisterSliderEvents(RangeBase slider)
        {
            slider.PreviewMouseLeftButtonDown += Slider_MouseManipulationStarted;
            slider.ValueChanged += Slider_ValueChanged;
            slider.PreviewMouseLeftButtonUp += Slider_MouseManipulationCompleted;
            slider.PreviewKeyDown += Slider_KeyManipulationStarted;
            slider.PreviewKeyUp += Slider_KeyManipulationCompleted;
        }

        public void UnregisterSliderEvents(RangeBase slider)
        {
            slider.PreviewMouseLeftButtonDown -= Slider_MouseManipulationStarted;
            slider.ValueChanged -= Slider_ValueChanged;
            slider.PreviewMouseLeftButtonUp -= Slider_MouseManipulationCompleted;
            slider.PreviewKeyDown -= Slider_KeyManipulationStarted;
            slider.PreviewKeyUp -= Slider_KeyManipulationCompleted;
        }

        /// <summary>
        /// Binds each range property to the model property of the same name through the control's
        /// DataContext, so the paths resolve only when that DataContext is this model.
        /// TickFrequency exists only on Slider.
        /// </summary>
        public void ConnectProperties(RangeBase rangeBase)
        {
            SetBinding(rangeBase, RangeBase.ValueProperty);
            SetBinding(rangeBase, RangeBase.MinimumProperty);
            SetBinding(rangeBase, RangeBase.MaximumProperty);
            SetBinding(rangeBase, RangeBase.SmallChangeProperty);
            SetBinding(rangeBase, RangeBase.LargeChangeProperty);
            if (rangeBase is Slider)
            {
                SetBinding(rangeBase, Slider.TickFrequencyProperty);
            }
            SetBinding(rangeBase, FrameworkElement.DataContextProperty);
        }

        private void SetBinding(DependencyObject dobj, DependencyProperty dependencyProperty)
        {
            // An existing binding, for example one declared in markup, is kept and not replaced.
            if (BindingOperations.GetBinding(dobj, dependencyProperty) == null)
            {
                BindingOperations.SetBinding(dobj, dependencyProperty, new Binding(dependencyProperty.Name));
            }
        }

        /// <summary>
        /// Clears the binding on each of these properties whether or not ConnectProperties created
        /// it. DataContext is cleared first.
        /// </summary>
        public void UnconnectProperties(RangeBase rangeBase)
        {
            BindingOperations.ClearBinding(rangeBase, FrameworkElement.DataContextProperty);
            BindingOperations.ClearBinding(rangeBase, RangeBase.ValueProperty);
            BindingOperations.ClearBinding(rangeBase, RangeBase.MinimumProperty);
            BindingOperations.ClearBinding(rangeBase, RangeBase.MaximumProperty);
            BindingOperations.ClearBinding(rangeBase, RangeBase.SmallChangeProperty);
            BindingOperations.ClearBinding(rangeBase, RangeBase.LargeChangeProperty);
            if (rangeBase is Slider)
            {
                BindingOperations.ClearBinding(rangeBase, Slider.TickFrequencyProperty);
            }
        }

        /// <summary>
        /// Applies an incoming range message. Invalid messages are dropped, and so are messages
        /// that arrive while the user is sliding, so an update cannot move the value
        /// mid-manipulation.
        /// </summary>
        public void SetupSlider(SiSRangeInfo rangeInfo)
        {
            if (!rangeInfo.IsValid())
            {
                return;
            }

            if (_sliderProcessing)
            {
                return;
            }

            // While this flag is set, value changes that this method pushes into the bound
            // controls are not reported back as manipulation. The finally block resets it even if
            // a setter throws.
            _ignoreSliderValueChanged = true;
            try
            {

                switch (rangeInfo.eMsgAction)
                {
                    case SiEMessageAction.eAddDefault:
                    case SiEMessageAction.eUpdateDefault:
                        // For add and update messages each field is optional: a null flag or a NaN
                        // number leaves the current value unchanged. For example, a message that
                        // carries only m_dValue = 5 changes Value alone.
                        if (rangeInfo.isVisible.HasValue)
                        {
                            IsVisible = rangeInfo.isVisible.Value;
                        }

                        if (rangeInfo.isEnabled.HasValue)
                        {
                            IsEnabled = rangeInfo.isEnabled.Value;
                        }

                        if (!double.IsNaN(rangeInfo.m_dMinimum))
                        {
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

                        // The precision is kept unless the message marks it as ignored.
                        if (!rangeInfo.IsPrecisionIgnore())
                        {
                            _precision = rangeInfo.m_iPrecision;
                        }

                        // Unlike the numeric fields, an ignored unit clears Unit instead of
                        // keeping the previous one.
                        if (!SiSStringTemplates.IsIgnore(rangeInfo.m_sUnit))
                        {
                            Unit = rangeInfo.m_sUnit;
                        }
                        else
                        {
                            Unit = string.Empty;
                        }

                        // Tick spacing follows the small change step whenever that field is set.
                        if (!double.IsNaN(rangeInfo.m_dSmallChange))
                        {
                            TickFrequency = rangeInfo.m_dSmallChange;
                        }
                        // Value is applied after the limits, so the new Minimum and Maximum are
                        // already in place when it is set.
                        if (!double.IsNaN(rangeInfo.m_dValue))
                        {
                            Value = rangeInfo.m_dValue;
                        }
                        break;
                    // Removal and any other action hide the model without touching its range
                    // values.
                    case SiEMessageAction.eDeleteDefaultRemoveAll:
                        {
                            IsVisible = false;
                        }
                        break;
                    default:
                        IsVisible = false;
                        break;
                }

                // Runs for every accepted action. With _precision 2, Value 3.14159 and Unit "mm"
                // this gives "3.14 mm"; with an empty Unit the text ends in a space.
                PrecisionText = String.Format("{0} {1}", GetValueText(true), Unit);
            }
            finally
            {
                _ignoreSliderValueChanged = false;
            }
        }

        private string GetValueText(bool showPrecision)
        {
            // The format string is built at run time; for example, precision 3 yields "{0:F3}".
            // Both branches format with the current culture.
            if (showPrecision && _precision > -1)
            {
                return string.Format("{0:F" + _precision + "}", Value);
            }
            else
            {
                return Value.ToString();
            }
        }

        /// <summary>
        /// Set only during SetupSlider, to mute Slider_ValueChanged.
        /// </summary>
        private bool _ignoreSliderValueChanged;
        /// <summary>
        /// The controls this model is connected to, created on first connection. UpdateConnection
        /// uses it to skip duplicates and to disconnect only sliders this model connected.
        /// </summary>
        private List<RangeBase> _connectedSlider;

        /// <summary>
        /// A left button press anywhere on the control starts a mouse manipulation.
        /// </summary>
        private void Slider_MouseManipulationStarted(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eManipulationStarted);
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Changes caused by SetupSlider are not user input, so they are not reported.
            if (_ignoreSliderValueChanged)
            {
                return;
            }
            // A change without a prior press, such as a click on the track, synthesizes a mouse
            // start before and a completion after the value change, so listeners always see both.
            if (!_sliderProcessing)
            {
                SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eManipulationStarted);
                SliderManipulationInternal(_manipulationSource, SiERangeManipulation.eValueChanged);
                SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eManipulationCompleted);
                return;
            }
            if (_sliderProcessing)
            {
                // Inside a running manipulation only the value change is reported; the start and
                // completion come from the press and release handlers.
                SliderManipulationInternal(_manipulationSource, SiERangeManipulation.eValueChanged);
            }
        }

        private void Slider_MouseManipulationCompleted(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A release with no preceding start still sends eManipulationCompleted, unless
            // completion was the last notification sent.
            SliderManipulationInternal(SiEManipulationSource.eBMS_Mouse, SiERangeManipulation.eManipulationCompleted);
        }

        private void Slider_KeyManipulationStarted(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only arrow keys count as a manipulation. Value changes caused by other keys reach
            // Slider_ValueChanged, which reports them with a synthesized mouse start, change and
            // completion.
            if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Right || e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Down)
            {
                SliderManipulationInternal(SiEManipulationSource.eBMS_Key, SiERangeManipulation.eManipulationStarted);
            }
        }

        private void Slider_KeyManipulationCompleted(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Right || e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Down)
            {
                SliderManipulationInternal(SiEManipulationSource.eBMS_Key, SiERangeManipulation.eManipulationCompleted);
            }
        }

        /// <summary>
        /// Lets callers drive the model as if the user had moved the slider. The value is stored
        /// first so the notification carries it; a NaN value is ignored together with its
        /// manipulation.
        /// </summary>
        public void SliderManupulationExternal(SiEManipulationSource source, VelleVan.Consts.SiERangeManipulation manipulation, double value)
        {
            if (!double.IsNaN(value))
            {
                Value = value;
                SliderManipulationInternal(source, manipulation);
            }
        }

        /// <summary>
        /// Starting at -1 ensures the first start or completion is never taken as a duplicate.
        /// </summary>
        private SiERangeManipulation _lastRangeManipulation = (SiERangeManipulation)(-1);
        private SiEManipulationSource _manipulationSource;
        private bool _sliderProcessing;
        /// <summary>
        /// The value as of the last recorded notification. A value change is dropped when Value
        /// still equals it.
        /// </summary>
        private double _lastValue;

        private void SliderManipulationInternal(SiEManipulationSource source, SiERangeManipulation manipulation)
        {
            //Only send one start or end notify
            if (manipulation == SiERangeManipulation.eManipulationStarted ||
                manipulation == SiERangeManipulation.eManipulationCompleted)
            {
                // Example: the sequence Started, Started, ValueChanged, Completed, Completed sends
                // Started, ValueChanged, Completed, because the second of each pair matches
                // _lastRangeManipulation. This assumes the value moved.
                if (manipulation == _lastRangeManipulation)
                {
                    return;
                }
            }

            // One slider manipulatione is running and the value has not changed there is no
            // need to send a new handling
            if (manipulation == SiERangeManipulation.eValueChanged &&
                _lastValue == Value)
            {
                return;
            }

            // The processing flag and source are updated before the event is raised, so handlers
            // that read IsSlidingActive see the new state.
            if (manipulation == SiERangeManipulation.eManipulationStarted)
            {
                _sliderProcessing = true;
            }
            else if (manipulation == SiERangeManipulation.eManipulationCompleted)
            {
                _sliderProcessing = false;
                // Completion resets the source to none; a value change records the source it was
                // reported with.
                _manipulationSource = SiEManipulationSource.eBMS_None;
            }
            else
            {
                _manipulationSource = source;
            }
            
            // The text is refreshed on each notification, so labels follow the value while
            // sliding.
            PrecisionText = String.Format("{0} {1}", GetValueText(true), Unit);

            // The notification carries only limits, value and manipulation kind; the source is not
            // part of it.
            SiSRangeInfo info = new SiSRangeInfo
            {
                m_dMaximum = Maximum,
                m_dMinimum = Minimum,
                m_dValue = Value,
                m_eRangeManipulation = manipulation
            };

            // Recorded before the validity check, so a notification dropped as invalid still
            // counts for duplicate and unchanged-value filtering.
            _lastRangeManipulation = manipulation;
            _lastValue = Value;
            if (info.IsValid() && SliderValueChanged != null)
            {
                SliderValueChanged(this, new SiSRangeInfoEventArgs(info));
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can subscribe to manipulation notifications.
        /// </summary>
        internal event System.EventHandler<SiSRangeInfoEventArgs> SliderValueChanged;
        #endregion

        #region IDataMerger
        object SiIDataMerger.Data
        {
            // The model serves as its own data object.
            get { return this; }
        }

        void SiIDataMerger.Initialize(Type dataType)
        {
            //nothing to initialize
        }

        void SiIDataMerger.Update(object info)
        {
            // The cast throws for an argument of any other type.
            SetupSlider((SiSRangeInfo)info);
        }
        #endregion
        
        #region ConnectModel dependency property

        /// <summary>
        /// Attached dependency property ConnectModel
        /// </summary>
        public static readonly DependencyProperty ConnectModelProperty = DependencyProperty.RegisterAttached("ConnectModel", typeof(bool), typeof(SiCSliderModel), new FrameworkPropertyMetadata(false, ConnectModelPropertyChanged));

        /// <summary>
        /// Property getter
        /// </summary>
        public static bool GetConnectModel(RangeBase obj)
        {
            return (bool)obj.GetValue(ConnectModelProperty);
        }

        public static void SetConnectModel(RangeBase obj, bool value)
        {
            obj.SetValue(ConnectModelProperty, value);
        }

        /// <summary>
        /// Option changing triggers actions to be taken
        /// </summary>
        private static void ConnectModelPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            RangeBase slider = sender as RangeBase;
            if (slider != null)
            {
                OnConnectModelChanged(slider, (bool)args.OldValue, (bool)args.NewValue);
            }
        }
        
        /// <summary>
        /// Add / remove event handling for the slider model connection based on changed ConnectModel property
        /// </summary>
        private static void OnConnectModelChanged(RangeBase slider, bool oldValue, bool newValue)
        {
            // True subscribes to DataContext changes and connects the current DataContext if it is
            // a SiCSliderModel; false unsubscribes and disconnects it. Passing the same model as
            // old and new lets UpdateConnection decide by doConnect alone.
            if (newValue)
            {
                slider.DataContextChanged += Slider_DataContextChanged;
            }
            else
            {
                slider.DataContextChanged -= Slider_DataContextChanged;
            }

            SiCSliderModel newModel = slider.DataContext as SiCSliderModel;
            UpdateConnection(slider, newValue, newModel, newModel);
        }

        /// <summary>
        /// On changing the datacontext of a connected slider reconnect the slider to the new model (or disconnect the
        /// slider if the datacontext is set to null).
        /// </summary>
        private static void Slider_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RangeBase textBoxBase = sender as RangeBase;
            if (textBoxBase != null)
            {
                // Disconnects the previous model and connects the new one. A null DataContext, or
                // one that is not a SiCSliderModel, is skipped on either side.
                UpdateConnection(textBoxBase, GetConnectModel(textBoxBase),
                    e.OldValue as SiCSliderModel,
                    e.NewValue as SiCSliderModel);
            }
        }

        /// <summary>
        /// Connect newModel to a RangeBase and unconnect oldModel from the control.
        /// Multiple connections between a SiCSliderModel and RangeBase controls are possible.
        /// </summary>
        private static void UpdateConnection(RangeBase slider, bool doConnect,
            SiCSliderModel oldModel, SiCSliderModel newModel)
        {
            if (oldModel != null)
            {
                // The old model is released when connecting is off or the model has changed. With
                // the same model and doConnect true, it stays connected.
                if (!doConnect || oldModel != newModel)
                {
                    if (oldModel._connectedSlider == null)
                    {
                        // A slider this model never connected is left untouched.
                        return;
                    }
                    int index = oldModel._connectedSlider.IndexOf(slider);
                    if (index < 0)
                    {
                        return;
                    }
                    // Handlers are removed first, then bindings, then the list entry, which
                    // reverses the connect order.
                    oldModel.UnregisterSliderEvents(slider);
                    oldModel.UnconnectProperties(slider);
                    oldModel._connectedSlider.RemoveAt(index);
                }
            }

            if (newModel != null && doConnect)
            {
                if (newModel._connectedSlider == null)
                {
                    newModel._connectedSlider = new List<RangeBase>(1);
                }
                else if (newModel._connectedSlider.Contains(slider))
                {
                    return;
                }
                newModel.RegisterSliderEvents(slider);
                newModel.ConnectProperties(slider);
                newModel._connectedSlider.Add(slider);
            }
        }
        
        #endregion
    }
}
