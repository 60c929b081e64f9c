/*
 * Connects a side-panel list item to a slider view model and limits how often value messages go
 * back through SendResponse. The inner SiCSliderViewModel is built from the adapter's range info
 * and reports value and state changes through two events. The send helpers work as a group:
 * StartDataSendProcess sends once when the slider state differs from the last recorded one and
 * starts a 16 ms DispatcherTimer. CaptureSendData stores the newest range info, each timer tick
 * sends and clears it, and StopDataSendProcess stops the timer, flushes anything pending and sends
 * the final value. Highlighting lives in the IsChanged dependency property and is cleared through
 * the attached ResetHighlight property, while Return presses and slider mouse releases are counted
 * for analytics.
 */
using VelleVan.Consts;
using VelleVan.Interface;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.Diagnostics;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using SiCommonResources;
using FenraNo;
using FenraNo.CustomControls;
using SiESliderState = FenraNo.SiESliderState; // FenraNo.CustomControls has an enum of this name too
using FenraNo.Primitives;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public partial class SiCSidePanelItemSliderViewModel : SiCSidePanelItemViewModel, System.ComponentModel.IDataErrorInfo
    {
        #region Fields and Properties

        /// <summary>
        /// Timer interval for the throttle: pending data is sent at most once per tick. For
        /// example, a one-second drag produces roughly 62 timer-driven sends plus the sends made
        /// when the process starts and stops, however many value changes the slider raises.
        /// </summary>
        private static readonly TimeSpan MinTimeBetweenUpdatesToCore = TimeSpan.FromMilliseconds(16);

        /// <summary>
        /// Created once in the constructor from the adapter's range info and never replaced, so
        /// Cleanup can detach from the same instance it subscribed to.
        /// </summary>
        private SiCSliderViewModel _sliderVM;
        private string _valueText;
        private string _unit;
        private string _valueTextWithoutUnit;
        private bool _doSelectAllText;

        private bool _isTextOnlySlider;
        private bool _forceIconDisplay;

        /// <summary>
        /// Running totals for analytics that are never reset. Each log entry therefore reports the
        /// cumulative count for the lifetime of this view model, not the count since the last
        /// entry.
        /// </summary>
        private int _logInputsKeyboard;
        private int _logInputsSlider;

        /// <summary>
        /// Starts as null, so the first StartDataSendProcess call always sends, because any slider
        /// state differs from null.
        /// </summary>
        SiESliderState? _lastSliderState;
        private bool _isInternalValueTextUpdate;

        /// <summary>
        /// Not started in the constructor; only StartDataSendProcess starts it and
        /// StopDataSendProcess stops it.
        /// </summary>
        private DispatcherTimer _sendTimer;
        /// <summary>
        /// Newest range info waiting for the next tick; null means nothing is pending.
        /// </summary>
        private VelleVan.Consts.SiSRangeInfo _dataToSend;
      


        /// <summary>
        /// The explicit OnPropertyChanged raises a notification on every assignment, whatever
        /// SetField reports.
        /// </summary>
        public bool IsTextOnlySlider
        {
            get { return _isTextOnlySlider; }
            set
            {
                SetField(ref _isTextOnlySlider, value, nameof(IsTextOnlySlider));
                OnPropertyChanged(nameof(IsTextOnlySlider));
            }
        }

        /// <summary>
        /// Same pattern as IsTextOnlySlider: a notification is raised on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool ForceIconDisplay
        {
            get { return _forceIconDisplay; }
            set
            {
                SetField(ref _forceIconDisplay, value, nameof(ForceIconDisplay));
                OnPropertyChanged(nameof(ForceIconDisplay));
            }
        }

        /// <summary>
        /// Has no equality check, so assigning true again still notifies, which lets a binding
        /// react to repeated requests.
        /// </summary>
        public bool DoSelectAllText
        {
            get { return _doSelectAllText; }
            set
            {
                _doSelectAllText = value;
                OnPropertyChanged(nameof(DoSelectAllText));
            }
        }
        
        public SiCSliderViewModel SliderVM
        {
            get
            {
                return _sliderVM;
            }
        }

        public string ValueTextWithoutUnit
        {
            get
            {
                return _valueTextWithoutUnit;
            }
            set
            {
                _valueTextWithoutUnit = value;
                OnPropertyChanged(nameof(ValueTextWithoutUnit));
                
                // In the WithoutVisualInfo control style, the unit-free text also becomes the
                // displayed ValueText.
                if (SiCThemeSettings.CurrentControlStyle == EControlStyle.WithoutVisualInfo)
                {
                    ValueText = _valueTextWithoutUnit;
                }
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
                OnPropertyChanged(nameof(Unit));
                // DescriptionWithUnit is notified here too, so bindings to it re-read the new
                // unit.
                OnPropertyChanged(nameof(DescriptionWithUnit));
            }
        }


        #region Highlighting

        /// <summary>
        /// Dependency Property for generic <see cref="IsChanged"/>: 
        /// 
        /// Framework UI Elements can be highlighted using this property 
        /// if the ViewModel of the parent UI Element is a <see cref="SiCToggleButtonWithSliderViewModel"/> or
        /// if the ViewModel of the UI Element containing this information is a <see cref="SiCSidePanelItemSliderViewModel"/> 
        /// </summary>
        public static readonly DependencyProperty IsChangedProperty =
                DependencyProperty.Register("IsChanged", typeof(bool), typeof(SiCSidePanelItemSliderViewModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Setter and getter for <see cref="IsChangedProperty"/>
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Highlighting wenn der Wert geändert wurde")]
        public bool IsChanged
        {
            // A regular (non-attached) dependency property read and written on this view model
            // itself; its default is false.
            get { return (bool) GetValue(IsChangedProperty); }
            set { SetValue(IsChangedProperty, value); }
        }


        #region Generic ResetHighlight property for side panel UI elements

        /// <summary>
        /// Dependency Property for generic <see cref="ResetHighlight"/>: 
        /// Setting this property of a framework UI element to true resets the highlighting of the <see cref="SiCSidePanelItemSliderViewModel.IsChanged"/> property
        /// of the UI elements ViewModel property
        /// 
        /// If the ViewModel property is a <see cref="SiCToggleButtonWithSliderViewModel"/>, this will affect 
        /// <see cref="SiCToggleButtonWithSliderViewModel.SliderVM.IsChanged"/> highlighting
        /// 
        /// If the ViewModel property is a <see cref="SiCSidePanelItemSliderViewModel"/>, this will affect 
        /// <see cref="SiCSidePanelItemSliderViewModel.IsChanged"/> highlighting
        /// </summary>
        public static readonly DependencyProperty ResetHighlightProperty =
               DependencyProperty.RegisterAttached("ResetHighlight", typeof(bool), typeof(SiCSidePanelItemSliderViewModel),
                                                   new FrameworkPropertyMetadata(false, OnResetHighlight));

        /// <summary>
        /// Getter for <see cref="ResetHighlightProperty"/>
        /// </summary>
        [AttachedPropertyBrowsableForChildren]
        public static bool GetResetHighlight(DependencyObject obj)
        {
            return (bool)obj.GetValue(ResetHighlightProperty);
        }

        /// <summary>
        /// Setter for <see cref="ResetHighlightProperty"/>
        /// </summary>
        public static void SetResetHighlight(DependencyObject obj, bool value)
        {
            obj.SetValue(ResetHighlightProperty, value);
        }

        /// <summary>
        /// PropertyChangedEvent for <see cref="ResetHighlight"/>
        /// </summary>
        private static void OnResetHighlight(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the value becomes true; setting it to false does nothing. WPF invokes
            // the callback only when the value actually changes, so the property must go back to
            // false before another true can clear the highlight again.
            if ((bool)e.NewValue)
            {
                // if ViewModel is a ToggleButtonWithSlider
                SiCToggleButtonWithSliderViewModel viewModel = GetViewModel(d) as SiCToggleButtonWithSliderViewModel;
                // The toggle-with-slider case is checked first and clears the highlight on its
                // inner slider; only otherwise is the element's view model treated as a plain
                // slider item.
                if (viewModel != null)
                {
                    viewModel.SliderVM.IsChanged = false;
                }
                else
                {
                    // if ViewModel is a SliderViewModel
                    SiCSidePanelItemSliderViewModel sliderViewModel = GetViewModel(d) as SiCSidePanelItemSliderViewModel;
                    if (sliderViewModel != null)
                    {
                        sliderViewModel.IsChanged = false;
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion


        #region Methods

        /// <summary>
        /// The slider is built and subscribed before UpdateValueText runs, so the text shows the
        /// adapter's initial range on creation.
        /// </summary>
        public SiCSidePanelItemSliderViewModel(SiIListItemInfoAdapterViewModel adapter)
            : base(adapter)
        {
            _lastSliderState = null;
            _valueText = string.Empty;
            _sliderVM = new SiCSliderViewModel(adapter.RangeInfo);
            _sliderVM.CurrentValueChanged += _sliderVM_CurrentValueChanged;
            _sliderVM.CurrentSliderStateChanged += _sliderVM_CurrentSliderStateChanged;
            _dataToSend = null;
            _sendTimer = new DispatcherTimer();
            _sendTimer.Interval = MinTimeBetweenUpdatesToCore;
            _sendTimer.Tick += _sendTimer_Tick;

            UpdateValueText(adapter.RangeInfo);
        }

        /// <summary>
        /// Value changes and state changes are both routed through SliderStateOrValueChanged.
        /// </summary>
        private void _sliderVM_CurrentValueChanged(object sender, EventArgs e)
        {
            SliderStateOrValueChanged();
        }

        /// <summary>
        /// Sends only when the slider state differs from the last recorded one, so repeated calls
        /// in the same state neither resend nor restart the timer.
        /// </summary>
        private void StartDataSendProcess()
        {
            if (_sliderVM.CurrentSliderState != _lastSliderState)
            {
                SendSliderValue(_sliderVM.GetRangeInfo());
                _lastSliderState = _sliderVM.CurrentSliderState;
                _sendTimer.Start();
            }
        }

        /// <summary>
        /// Overwrites any earlier pending value, so only the most recent range info survives until
        /// the next tick.
        /// </summary>
        private void CaptureSendData()
        {
            _dataToSend = _sliderVM.GetRangeInfo();
        }

        /// <summary>
        /// The timer is stopped first so no tick can send between the flush and the final send. A
        /// pending value goes out through SendResponse directly, without updating the text. The
        /// current range info is then sent with a text update, and the state is recorded.
        /// </summary>
        private void StopDataSendProcess()
        {
            _sendTimer.Stop();

            if (_dataToSend != null)
            {
                SendResponse(false, _dataToSend, null);
                _dataToSend = null;
            }

            SendSliderValue(_sliderVM.GetRangeInfo());
            _lastSliderState = _sliderVM.CurrentSliderState;
        }

        /// <summary>
        /// Keeps the displayed text in step with every value sent through this path; the response
        /// is always sent as not clicked.
        /// </summary>
        private void SendSliderValue(VelleVan.Consts.SiSRangeInfo newRangeInfo)
        {
            UpdateValueText(newRangeInfo);
            SendResponse(false, newRangeInfo);
        }

        private void _sendTimer_Tick(object sender, EventArgs e)
        {
            // A tick with nothing captured sends nothing, so an idle timer does not repeat the
            // last value.
            if (_dataToSend != null)
            {
                SendSliderValue(_dataToSend);
                _lastSliderState = _sliderVM.CurrentSliderState;
                _dataToSend = null;
            }
        }


        #region IDataErrorInfo

        /// <summary>
        /// Returning an empty string reports no object-level validation error.
        /// </summary>
        public string Error
        {
            // not used
            get { return string.Empty; }
        }

        #endregion 

        /// <summary>
        /// Detaches from the slider's events so the slider no longer calls back into this instance.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            if (_sliderVM != null)
            {
                _sliderVM.CurrentValueChanged -= _sliderVM_CurrentValueChanged;
                _sliderVM.CurrentSliderStateChanged -= _sliderVM_CurrentSliderStateChanged;
            }
        }

        public override void Update(VelleVan.Consts.SiSListItemInfoBase updateInfo)
        {
            base.Update(updateInfo);
            // Runs after base.Update has passed updateInfo to the adapter, so the slider and the
            // text read the refreshed Adapter.RangeInfo.
            SliderVM.Update(Adapter.RangeInfo, true);
            UpdateValueText(Adapter.RangeInfo);
        }

        public void TextBoxSliderValuePreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only the Return key counts as a keyboard input; other key releases are ignored.
            if (e.Key == Key.Return)
            {
                _logInputsKeyboard++;
                LogToAnalytics();
            }
        }

        /// <summary>
        /// Every left-button release on the slider counts as one slider input.
        /// </summary>
        public void SliderPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _logInputsSlider++;
            LogToAnalytics();
        }

        private void LogToAnalytics()
        {
            // Logs only for items whose selection list targets the tool panel.
            if (Adapter.SelectionListKey.GetTarget() == SiESelectionTarget.ToolPanel)
            {
                double loggedValue;
                // The displayed text is parsed with the current UI culture; NumberStyles.Number
                // accepts group separators, so "1.234,5" under a German culture gives 1234.5. If
                // parsing fails, the slider's current m_dValue is logged instead.
                if (!double.TryParse(ValueTextWithoutUnit, NumberStyles.Number, CultureInfo.CurrentUICulture, out loggedValue))
                    loggedValue = _sliderVM.GetRangeInfo().m_dValue;

                // The tool name is the part of the identifier after its last underscore, so "A_B"
                // gives "B". An identifier without an underscore yields LastIndexOf -1, plus 1
                // gives 0, and the whole string is used.
                SiCAnalyticsLoggingHelper.Instance.LogToAnalytics(
                    "application",
                    "gui",
                    "tool-panel",
                    new
                    {
                        Tool = Adapter.Identifier.ToString().Substring(Adapter.Identifier.ToString().LastIndexOf('_') + 1),
                        KeyboardInputs = _logInputsKeyboard,
                        SliderInputs = _logInputsSlider,
                        Value = loggedValue
                    });
            }
        }
        #endregion
    }


}
