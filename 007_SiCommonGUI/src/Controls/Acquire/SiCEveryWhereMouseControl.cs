/*
 * Turns the whole main window into a click surface for acquisition after the mouse has rested for
 * a given delay. activate starts an idle DispatcherTimer and watches mouse movement on the main
 * window to restart it. When the timer elapses with the left button released, a transparent
 * window-sized button is put into the main window's lock layer, and the UI is locked with mouse
 * pass-through flags. Presses, releases and double clicks on that button are posted as device
 * button states, while moving beyond the tolerance removes the overlay and unlocks the UI. A
 * negative delay switches the feature off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Threading;
using System.IO;
using FenraNo.CustomControls;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Acquire
{
    public class SiCEveryWhereMouseControl : Button
    {
        #region private fields  ---------------------------------------------------

        /// <summary>
        /// Set by SetFootMode and cleared by RemoveFootMode. While it is true, activate leaves the
        /// idle timer alone.
        /// </summary>
        private bool _isEverywhereMouseActive;
        private DispatcherTimer timer = null;
        private Point _initialMousePosition;
        private Cursor CCTCursor = null;
        /// <summary>
        /// Pixels the pointer may drift from its position at overlay time, on either axis, before
        /// the overlay is removed.
        /// </summary>
        private int _mouseMoveTolerance = 10;
        /// <summary>
        /// One overlay button is reused for every activation. RemoveFootMode detaches its handlers,
        /// so they are not attached twice.
        /// </summary>
        private Button _ACFootModeButton = new Button();

        #endregion

        #region Constructor & Destructor -----------------------------------------

        public SiCEveryWhereMouseControl()
        {
            #region CCT Cursor laden
            // Loads the foot-switch cursor from the SiCommonSysResources assembly. The overlay
            // button shows it.
            StreamResourceInfo cctStream = Application.GetResourceStream(new Uri("/SiCommonSysResources;Component/Cursors/SiRFootSwitch120.cur", UriKind.Relative));
            CCTCursor = new Cursor(cctStream.Stream);
            #endregion

            Unloaded += SiCEveryWhereMouseControl_Unloaded;
        }

        private void SiCEveryWhereMouseControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stops the idle timer when the control leaves the tree. activate creates a new one on
            // its next call.
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
        }
        #endregion

        #region Everywhere Timer Handling ----------------------------------------

        public void activate(int delay)
        {
            // A negative delay is the off switch. Zero or more is the idle time in milliseconds.
            if (delay < 0)
            {
                if (timer != null)
                {
                    timer.Stop();
                }
                RemoveFootMode();
                Mouse.RemovePreviewMouseMoveHandler(Application.Current.MainWindow, SiCDockIconPresenterControlAcquire_PreviewMouseMove);
            }
            else
            {
                if (!_isEverywhereMouseActive)
                {
                    if (timer == null)
                    {
                        // Normal priority. ActivateFootTimer runs on this control's Dispatcher
                        // every delay milliseconds until stopped.
                        timer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, delay), DispatcherPriority.Normal, ActivateFootTimer, Dispatcher);
                    }
                    else
                    {
                        timer.Interval = new TimeSpan(0, 0, 0, 0, delay);
                    }

                    TimerRestart();
                    // Mouse movement anywhere in the main window restarts the idle timer through
                    // SiCDockIconPresenterControlAcquire_PreviewMouseMove.
                    Mouse.AddPreviewMouseMoveHandler(Application.Current.MainWindow, SiCDockIconPresenterControlAcquire_PreviewMouseMove);
                }
            }
        }

        private void TimerRestart()
        {
            if (timer != null)
            {
                timer.Stop();
                // Stop followed by Start restarts the interval from zero.
                timer.Start();
            }
        }

        /// <summary>
        /// Verstreicht der Timer wird SetFootMode aufgerufen und evtl. Nachrichten für den GFM Modus an die CAI gesendet 
        /// </summary>
        private void ActivateFootTimer(object sender, EventArgs args)
        {
            // Holding the left button, as during a drag, postpones the overlay for another full
            // delay.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                TimerRestart();
            }
            else
            {
                SetFootMode();
            }
        }

        /// <summary>
        /// Lässt den Mauszeiger einen vorher definierten Cursor annehmen,
        /// sperrt die Bedienoberfläche mit einem transparentem Button welcher Click und DoubleClick Ereignisse registriert,
        /// die dann in HandleACMouseEvents an die CAI weitergeleitet werden.
        /// </summary>
        private void SetFootMode()
        {
            SiCCommonMainWindow winMain = (SiCCommonMainWindow)Application.Current.MainWindow;
            SiSLockInterfaceData lockData = new SiSLockInterfaceData
            {
                eMode = ELockInterfaceMode.ELIM_ACQUIRE,
                eFlags = ELockInterfaceFlags.ELIF_MSG_PASS_LMOUSE | ELockInterfaceFlags.ELIF_MSG_PASS_RMOUSE
            };

            // Reference point for the movement tolerance checked in _ACFootModeButton_MouseMove.
            _initialMousePosition = Mouse.GetPosition(winMain);
            _ACFootModeButton.Cursor = CCTCursor;
            _ACFootModeButton.Opacity = 0;
            // Sized to the main window so that it covers the whole interface. Opacity 0 keeps it
            // invisible while it still takes mouse input.
            _ACFootModeButton.Height = winMain.Height;
            _ACFootModeButton.Width = winMain.Width;
            // Skipped when the overlay is already shown, an about screen or modal window is open,
            // or the pointer is outside the window. In that case the idle timer simply starts
            // over.
            if ((!winMain.LockContentLayerInstance.Children.Contains(_ACFootModeButton)) &&
                (!IsAboutActive(winMain)) &&
                (!IsModalWindowActive()) &&
                (winMain.IsMouseOver))
            {
                // The lock flags let left and right mouse messages pass while acquiring.
                winMain.UiLock = lockData;
                winMain.LockContentLayerInstance.Children.Add(_ACFootModeButton);
                winMain.LockContentLayerInstance.Visibility = Visibility.Visible;
                _ACFootModeButton.PreviewMouseDown += EverywhereClickControl_MouseDown;
                _ACFootModeButton.PreviewMouseUp += EverywhereClickControl_MouseUp;
                _ACFootModeButton.PreviewMouseDoubleClick += EverywhereClickControl_MouseDoubleClick;
                _ACFootModeButton.MouseMove += _ACFootModeButton_MouseMove;
            }
            else
            {
                TimerRestart();
            }
            _isEverywhereMouseActive = true;
        }

        private bool IsAboutActive(SiCCommonMainWindow commonMainWindow)
        {
            if (commonMainWindow != null)
            {
                foreach (var child in commonMainWindow.LockContentLayerInstance.Children)
                {
                    if (child is SiCAboutScreen)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsModalWindowActive()
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window is SiCModalWindow)
                {
                    return true;
                }
            }
            return false;
        }

        void _ACFootModeButton_MouseMove(object sender, MouseEventArgs e)
        {
            SiCCommonMainWindow winMain = (SiCCommonMainWindow)Application.Current.MainWindow;
            Point currentPos = Mouse.GetPosition(winMain);
            // Example: the overlay was placed with the pointer at (100,100). A move to (105,112)
            // differs by 12 on Y, which is more than 10, so the overlay goes; a move to (108,109)
            // keeps it.
            if ((Math.Abs(currentPos.X - _initialMousePosition.X) > _mouseMoveTolerance) ||
                (Math.Abs(currentPos.Y - _initialMousePosition.Y) > _mouseMoveTolerance))
            {
                TimerRestart();
                RemoveFootMode();
            }
        }

        /// <summary>
        /// Entfernt den Button welcher die Mausevents abfängt 
        /// und entsperrt die Bedienoberfläche wieder wenn kein About-Fenster aktiv ist.
        /// </summary>
        private void RemoveFootMode()
        {
            SiCCommonMainWindow winMain = (SiCCommonMainWindow)Application.Current.MainWindow;
            // Handlers are removed only when the button is actually in the layer, matching the
            // point where SetFootMode attached them. This lets the method also run when no overlay
            // is shown.
            if (winMain.LockContentLayerInstance.Children.Contains(_ACFootModeButton))
            {
                _ACFootModeButton.MouseMove -= _ACFootModeButton_MouseMove;
                _ACFootModeButton.PreviewMouseDown -= EverywhereClickControl_MouseDown;
                _ACFootModeButton.PreviewMouseUp -= EverywhereClickControl_MouseUp;
                _ACFootModeButton.PreviewMouseDoubleClick -= EverywhereClickControl_MouseDoubleClick;
                winMain.LockContentLayerInstance.Children.Remove(_ACFootModeButton);
            }
            // With an about screen open, the UI lock is left unchanged.
            if (!IsAboutActive(winMain))
            {
                SiSLockInterfaceData lockData = new SiSLockInterfaceData
                {
                    eMode = ELockInterfaceMode.ELIM_ACQUIRE,
                    eFlags = ELockInterfaceFlags.ELIF_NONE
                };
                winMain.UiLock = lockData;
            }
            _isEverywhereMouseActive = false;
        }

        protected void SiCDockIconPresenterControlAcquire_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Only an enabled timer is restarted, so movement does not revive one stopped by a
            // negative delay.
            if ((timer != null) && (timer.IsEnabled))
            {
                TimerRestart();
            }
        }
        #endregion

        #region Event Handling ---------------------------------------------------

        protected void EverywhereClickControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // -1 marks a button with no mapping, such as the extended mouse buttons, and
            // HandleACMouseEvents drops it.
            ECAIButtonState btnStatus = (ECAIButtonState)(-1);

            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    btnStatus = ECAIButtonState.ECAB_DBLEFT;
                    break;

                case MouseButton.Right:
                    btnStatus = ECAIButtonState.ECAB_DBRIGHT;
                    break;

                case MouseButton.Middle:
                    btnStatus = ECAIButtonState.ECAB_DBMIDDLE;
                    break;
            }

            HandleACMouseEvents(btnStatus);
        }

        protected void EverywhereClickControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Left, right and middle map to their own down states. Any other button keeps -1.
            ECAIButtonState btnStatus = (ECAIButtonState)(-1);

            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    btnStatus = ECAIButtonState.ECAB_DOWN;
                    break;

                case MouseButton.Right:
                    btnStatus = ECAIButtonState.ECAB_RDOWN;
                    break;

                case MouseButton.Middle:
                    btnStatus = ECAIButtonState.ECAB_MDOWN;
                    break;
            }

            HandleACMouseEvents(btnStatus);
        }

        protected void EverywhereClickControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same mapping as for presses, but to the release states.
            ECAIButtonState btnStatus = (ECAIButtonState)(-1);

            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    btnStatus = ECAIButtonState.ECAB_UP;
                    break;

                case MouseButton.Right:
                    btnStatus = ECAIButtonState.ECAB_RUP;
                    break;

                case MouseButton.Middle:
                    btnStatus = ECAIButtonState.ECAB_MUP;
                    break;
            }

            HandleACMouseEvents(btnStatus);
        }
        #endregion

        #region Public properties,DependencyProperties ---------------------------

        public Rect CameraRect
        {
            get { return (Rect)GetValue(CameraRectProperty); }
            set { SetValue(CameraRectProperty, value); }
        }

        public static readonly DependencyProperty CameraRectProperty = DependencyProperty.Register("CameraRect", typeof(Rect), typeof(SiCEveryWhereMouseControl));

        #endregion      
       
        #region Private Helper ---------------------------------------------------

        private void HandleACMouseEvents(ECAIButtonState bs)
        {
            if (bs != (ECAIButtonState)(-1))
            {
                // Each mapped state is posted at once, as one message per press, release or double
                // click.
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAAcqStartDeviceLevel2(bs, true));
            }
        }

        #endregion
    }
}
