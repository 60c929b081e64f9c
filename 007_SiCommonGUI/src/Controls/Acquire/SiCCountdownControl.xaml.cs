/*
 * Shows a seconds countdown that SiCCountdownManager drives through the SiICountdownControl
 * interface while the control is loaded. ShowCountdown sets and displays the start value, and
 * Start begins a one-second DispatcherTimer. Each tick lowers the number until the tick that finds
 * 1 stops the timer and hides the text. Restart rebuilds the timer from the stored start value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.Acquire
{
    ///<summary>
    /// Interaktionslogik f. SiCCountdownControl.
    ///</summary>
    public partial class SiCCountdownControl : UserControl, SiICountdownControl
    {
        #region private const

        /// <summary>
        /// Tick interval in milliseconds. Each tick removes one from the shown number.
        /// </summary>
        private const int CountdownTime = 1000; // 1 second countdown 

        #endregion

        #region private fields ---------------------------------------------------

        /// <summary>
        /// Value given to ShowCountdown, which Restart reuses.
        /// </summary>
        private int _startCounterValue;
        private int _counter;
        private DispatcherTimer _countdownDispatcherTimer;

        #endregion

        #region Public properties, DependencyProperties --------------------------

        public string CountdownText
        {
            get { return (string)GetValue(CountdownTextProperty); }
            set { SetValue(CountdownTextProperty, value); }
        }

        public static readonly DependencyProperty CountdownTextProperty = DependencyProperty.Register("CountdownText", typeof(string), typeof(SiCCountdownControl));

        public SiEGUICountdownTarget CurrentGUICountdownTarget
        {
            get { return (SiEGUICountdownTarget)GetValue(CurrentGUICountdownTargetProperty); }
            set { SetValue(CurrentGUICountdownTargetProperty, value); }
        }
       
        public static readonly DependencyProperty CurrentGUICountdownTargetProperty = DependencyProperty.Register("CurrentGUICountdownTarget",
                            typeof(SiEGUICountdownTarget),
                            typeof(SiCMediaPlayer),
                            new FrameworkPropertyMetadata(SiEGUICountdownTarget.Default, FrameworkPropertyMetadataOptions.NotDataBindable));

        #endregion

        #region Constructor & Destructor -----------------------------------------

        public SiCCountdownControl()
        {
            InitializeComponent();
            Loaded += SiCCountdownControl_Loaded;
            Unloaded += SiCCountdownControl_Unloaded;
        }

        #endregion

        #region Private Methods, Event Handling, Inline Function -----------------

        private void InvalidateCountdownText()
        {            
            CountdownText = _counter.ToString();
        }

        private void RestartCountdownTimer()
        {
            if (_countdownDispatcherTimer == null)
            {
                // Send priority runs ticks ahead of normal dispatcher work. The timer is bound to
                // this control's Dispatcher.
                _countdownDispatcherTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, CountdownTime), DispatcherPriority.Send, CountdownTimer_Tick, Dispatcher);
            }
            else
            {
                // Stopping before Start resets the elapsed interval, so the next tick comes a full
                // second after this call.
                _countdownDispatcherTimer.Stop();
            }

            _countdownDispatcherTimer.Start();
        }

        private void StopCountdownTimer()
        {
            if (_countdownDispatcherTimer != null)
            {
                _countdownDispatcherTimer.Stop();
                // Unhooking and dropping the timer means the next RestartCountdownTimer builds a
                // new one.
                _countdownDispatcherTimer.Tick -= CountdownTimer_Tick;
                _countdownDispatcherTimer = null;
            }
        }

        private bool IsCountdownTimerEnabled()
        {
            // False when no timer exists, as after Stop.
            bool retVal = false;
            if (_countdownDispatcherTimer != null)
            {
                retVal = _countdownDispatcherTimer.IsEnabled;
            }

            return retVal;
        }

        #endregion

        #region Inline Function --------------------------------------------------

        void SiCCountdownControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Registered only while loaded; unloading removes the control from the manager again.
            SiCCountdownManager.Instance.UnregisterCountdownControl(this);
        }

        void SiCCountdownControl_Loaded(object sender, RoutedEventArgs e)
        {
            SiCCountdownManager.Instance.RegisterCountdownControl(this);
        }

        void CountdownTimer_Tick(object sender, EventArgs args)
        {
            // Example: ShowCountdown(3) then Start shows 3, then 2 after one second and 1 after
            // two seconds, and the third tick hides the text. A start value of 0 or less hides the
            // text on the first tick.
            if (_counter <= 1)
            {
                Stop();
            }
            else
            {
                _counter--;
                InvalidateCountdownText();
            }
        }
        #endregion

        #region Implementation of SiICountdownControl ----------------------------        
        public string ID { get; set; }


        /// <summary>
        /// Does not start the timer. Start must follow for the number to count down.
        /// </summary>
        public void ShowCountdown(int seconds)
        {
            _startCounterValue = seconds;
            _counter = _startCounterValue;            
            CountdownTextBlock.Visibility = Visibility.Visible;
            InvalidateCountdownText();

        }

        public void Start()
        {
            RestartCountdownTimer();
            CountdownTextBlock.Visibility = Visibility.Visible;
        }

        public void Restart()
        {
            StopCountdownTimer();
            // Unlike Start, Restart resets the number to the ShowCountdown value before timing
            // again.
            _counter = _startCounterValue;      
            InvalidateCountdownText();
            RestartCountdownTimer();
            CountdownTextBlock.Visibility = Visibility.Visible;
        }

        public void Stop()
        {
            StopCountdownTimer();
            CountdownTextBlock.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Explicit implementation that forwards to UIElement.IsEnabled, so the interface toggles
        /// whether the control accepts input.
        /// </summary>
        bool SiICountdownControl.IsEnabled
        {
            get { return this.IsEnabled; }
            set
            {
                IsEnabled = value;
            }
        }
        #endregion
    }
}
