/*
 * Turns left-button releases on one WPF element into Click, SingleClick and DoubleClick events.
 * The first release starts a timer that lasts the system double-click time and raises Click and
 * SingleClick. A release while that timer still runs stops it and raises Click and DoubleClick
 * instead. When the element unloads, the click handler is detached and the timer dropped, then
 * both are reattached on the element's next Loaded.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SiCommonGUI.Helpers
{
    // new handler with our custom mouse event args
    public class SiCMouseButtonEventArgs : EventArgs
    {
        public SiCMouseButtonEventArgs(MouseButtonEventArgs args)
        {
            Args = args;
        }

        public MouseButtonEventArgs Args;
    }

    public class SiCDoubleClickHelper
    {
        private DispatcherTimer _doubleclickTimer;
        /// <summary>
        /// True from a first click until the timer elapses or a second click arrives; OnClick uses
        /// it to decide whether a release counts as a first or a second click.
        /// </summary>
        private bool _doubleclickDetection;

        // new double click handler
        public event EventHandler<SiCMouseButtonEventArgs> Click;
        /// <summary>
        /// SingleClick fires at once on the first click and is not delayed until the window closes,
        /// so a double click raises SingleClick and then DoubleClick.
        /// </summary>
        public event EventHandler<SiCMouseButtonEventArgs> SingleClick;
        public event EventHandler<SiCMouseButtonEventArgs> DoubleClick;

        public SiCDoubleClickHelper(FrameworkElement ctrl)
        {
            // With a null control nothing is subscribed, and the helper never raises events.
            if (ctrl != null)
            {
                ctrl.PreviewMouseLeftButtonUp += OnClick;
                ctrl.Unloaded += HandleCtrlUnloaded;
            }
        }

        private void HandleCtrlUnloaded(object sender, RoutedEventArgs e)
        {
            var ctrl = sender as FrameworkElement;
            if (ctrl != null)
            {
                ctrl.PreviewMouseLeftButtonUp -= OnClick;
                DoubleclickTimerStop();
                ctrl.Unloaded -= HandleCtrlUnloaded;
                // Switching to Loaded restores the subscriptions if the same element is shown
                // again.
                ctrl.Loaded += HandleCtrlLoaded;
            }
        }

        private void HandleCtrlLoaded(object sender, RoutedEventArgs e)
        {
            var ctrl = sender as FrameworkElement;
            if (ctrl != null)
            {
                ctrl.Loaded -= HandleCtrlLoaded;
                ctrl.PreviewMouseLeftButtonUp += OnClick;
                ctrl.Unloaded += HandleCtrlUnloaded;
            }
        }

        protected virtual void OnClick(object sender, MouseButtonEventArgs e)
        {
            // first click
            if (!_doubleclickDetection)
            {
                // The sender supplies the dispatcher that the timer runs on; a timer is only built
                // when none exists.
                DoubleclickTimerStart(sender as DispatcherObject);

                if (Click != null)
                {
                    Click(this, new SiCMouseButtonEventArgs(e));
                }

                if (SingleClick != null)
                {
                    SingleClick(this, new SiCMouseButtonEventArgs(e));
                }
            }
            // second click => DoubleClick!
            else
            {
                // Stopping clears detection, so a quick third click starts a new cycle instead of
                // counting as another double click.
                DoubleclickTimerStop();

                if (Click != null)
                {
                    Click(this, new SiCMouseButtonEventArgs(e));
                }

                if (DoubleClick != null)
                {
                    DoubleClick(this, new SiCMouseButtonEventArgs(e));
                }
            }
        }

        private void DoubleclickTimerElapsed(object sender, EventArgs e)
        {
            // The window passed without a second click, so the next release is treated as a first
            // click again.
            DoubleclickTimerStop();
        }

        private void DoubleclickTimerStart(DispatcherObject dispatcherObject)
        {
            if (_doubleclickTimer == null)
            {
                if (dispatcherObject != null)
                {
                    // The double-click time is taken as milliseconds, e.g. 500 gives a 500 ms
                    // window; Send priority runs the tick ahead of other queued dispatcher work.
                    _doubleclickTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, (int)SiCWin32Helper.GetDoubleClickTime()), DispatcherPriority.Send,
                                                   new EventHandler(DoubleclickTimerElapsed), dispatcherObject.Dispatcher);
                }
            }

            _doubleclickTimer.Start();
            _doubleclickDetection = true;
        }

        private void DoubleclickTimerStop()
        {
            if (_doubleclickTimer != null)
            {
                _doubleclickTimer.Stop();
                // The timer is discarded rather than reused, so each first click builds a new one.
                _doubleclickTimer = null;
                _doubleclickDetection = false;
            }
        }
    }
}
