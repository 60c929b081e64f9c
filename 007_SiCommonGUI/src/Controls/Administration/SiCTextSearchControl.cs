/*
 * A search box that debounces typing. SendMessage stores the latest text and restarts a 400 ms
 * timer. When the timer ticks, the text is published through ListSearchText. That property's
 * change callback writes the value back into InputText through SetText. When the change came from
 * the template's clear button, the callback also raises ClearButtonPressed once. Setting
 * ListSearchText from a binding goes through the same callback, so outside values also appear in
 * the box.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace SiCommonGUI.Controls.Administration
{
    public class SiCTextSearchControl : SiCTextInputBase
    {
        public event RoutedEventHandler ClearButtonPressed
        {
            add => AddHandler(ClearButtonPressedEvent, value);
            remove => RemoveHandler(ClearButtonPressedEvent, value);
        }

        #region Events

        /// <summary>
        /// Created in the constructor and restarted by every SendMessage call, so only a pause in
        /// typing lets it tick.
        /// </summary>
        private DispatcherTimer _timerTextChanged = null;
        /// <summary>
        /// Set by the clear button's click handler, then read and reset in ListTextChanged after
        /// the event is raised.
        /// </summary>
        private bool _clearButtonHasBeenPressed;
        /// <summary>
        /// Milliseconds of quiet before the text is published. For example, keys at 0, 150 and 300
        /// ms give a single update at 700 ms.
        /// </summary>
        private const int _textChangeDelay = 400;
        #endregion Events

        #region Dependency Properties

        /// <summary>
        /// The event bubbles, so any ancestor element can handle the clear without holding a
        /// reference to this control.
        /// </summary>
        public static readonly RoutedEvent ClearButtonPressedEvent = EventManager.RegisterRoutedEvent(
            "ClearButtonPressedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SiCTextSearchControl));

        // Using a DependencyProperty as the backing store for ListText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ListSearchTextProperty =
            DependencyProperty.Register("ListSearchText", typeof(string), typeof(SiCTextSearchControl), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(ListTextChanged)));

        public string ListSearchText
        {
            get => (string)GetValue(ListSearchTextProperty);
            set => SetValue(ListSearchTextProperty, value);
        }

        /// <summary>
        /// Nothing happens until the template has supplied InputTextBox and the new value is
        /// non-null. A clear flag set before that point stays set.
        /// </summary>
        private static void ListTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTextSearchControl seachControl = sender as SiCTextSearchControl;
            if (seachControl != null && seachControl.InputTextBox != null && args.NewValue != null)
            {
                seachControl.InputText = seachControl.SetText(args.NewValue.ToString());

                // The event is raised only for the change that follows a clear. The flag is then
                // reset so that later typed searches do not raise it.
                if (seachControl._clearButtonHasBeenPressed)
                {
                    seachControl.RaiseEvent(new RoutedEventArgs(ClearButtonPressedEvent, seachControl));
                    seachControl._clearButtonHasBeenPressed = false;
                }
            }
        }

        #endregion Dependency Properties

        #region CTOR

        public SiCTextSearchControl()
        {
            // Send is the highest dispatcher priority, so the tick is handled ahead of other
            // queued UI work.
            _timerTextChanged = new DispatcherTimer(DispatcherPriority.Send);
            _timerTextChanged.Interval = TimeSpan.FromMilliseconds(_textChangeDelay);
            _timerTextChanged.Tick += TimerElapsed;
        }
        #endregion

        static SiCTextSearchControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCTextSearchControl),
                new FrameworkPropertyMetadata(typeof(SiCTextSearchControl)));

            // Raises the default maximum input width for this subclass only; other
            // SiCTextInputBase types keep their own default.
            InputBoxMaxWidthProperty.OverrideMetadata(typeof(SiCTextSearchControl), new FrameworkPropertyMetadata(1145d));
        }

        /// <summary>
        /// Stopping and then starting the timer restarts the full 400 ms interval, so rapid calls
        /// collapse into a single publish of the last content.
        /// </summary>
        protected override void SendMessage(string content)
        {
            this.textContent = content;

            if (_timerTextChanged != null)
                _timerTextChanged.Stop();

            _timerTextChanged.Start();
        }

        /// <summary>
        /// Holds the newest text between SendMessage and the timer tick.
        /// </summary>
        string textContent = string.Empty;

        /// <summary>
        /// The timer stops itself so it ticks only once per burst of typing.
        /// </summary>
        private void TimerElapsed(object sender, EventArgs e)
        {
            _timerTextChanged.Stop();
            ListSearchText = textContent;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The clear button of the template empties the box as typing would.
            if (GetTemplateChild("PART_ClearButton") is ButtonBase clearButton)
            {
                // The flag is set before SendMessage, so the later ListSearchText change can be
                // recognised as a clear. The event therefore arrives after the debounce delay.
                clearButton.Click += (sender, args) =>
                {
                    _clearButtonHasBeenPressed = true;
                    InputText = string.Empty;
                    DoGUIAutomation(InputText);
                    SendMessage(InputText);
                };
            }
        }

        protected override void OnLoaded(object sender, RoutedEventArgs args)
        {
            base.OnLoaded(sender, args);

            // On load, ListSearchText is set straight from InputText, bypassing the timer, so the
            // first search needs no typing.
            SetCurrentValue(ListSearchTextProperty, InputText);
        }
    }
}
