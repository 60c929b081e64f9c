using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using FenraNo.Helpers;
using FenraNo.Manager;
using FenraNo.Touch;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Represents a WPF window.
    /// </summary>
    public class SiCWindow : Window
    {
        /// <summary>
        /// Win32 message id of WM_TOUCH, handled in WndProc.
        /// </summary>
        private const int WM_TOUCH = 0x0240;

        public SiCWindow()
        {
        }

        /// <summary>
        /// Defaults: main window not closed on Alt+F4, closing with Alt+F4 allowed, not shown, not
        /// closed. IsShown changes are forwarded to OnIsShownChanged.
        /// </summary>
        static SiCWindow()
        {
            ClosesMainWindowOnAltF4Property = DependencyProperty.Register("ClosesMainWindowOnAltF4", typeof(bool), typeof(SiCWindow), new FrameworkPropertyMetadata(false));
            AllowClosingWithAltF4Property = DependencyProperty.Register("AllowClosingWithAltF4", typeof(bool), typeof(SiCWindow), new FrameworkPropertyMetadata(true));
            IsShownProperty = DependencyProperty.Register("IsShown", typeof(bool), typeof(SiCWindow), new FrameworkPropertyMetadata(false, IsShownPropertyChanged));
            HasBeenClosedProperty = DependencyProperty.Register("HasBeenClosed", typeof(bool), typeof(SiCWindow), new FrameworkPropertyMetadata(false));
        }

        #region DependencyProperties

        #region ClosesMainWindowOnAltF4 DependencyProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob das Hauptfenster über Alt F4 geschlossen werden darf, bzw. legt diesen fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob das Hauptfenster über Alt F4 geschlossen werden darf. Der Default ist false.")]
        public bool ClosesMainWindowOnAltF4
        {
            get { return (bool)GetValue(ClosesMainWindowOnAltF4Property); }
            set { SetValue(ClosesMainWindowOnAltF4Property, value); }
        }

        /// <summary>
        /// DependencyProperty for property <see cref="ClosesMainWindowOnAltF4" />
        /// </summary>
        public static readonly DependencyProperty ClosesMainWindowOnAltF4Property;

        #endregion

        #region AllowClosingWithAltF4 DependencyProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob das Fenster über Alt F4 geschlossen werden kann, bzw. legt diesen fest.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück oder setzt einen Wert, der festlegt, ob das Fenster über Alt F4 geschlossen werden darf. Der Default ist true.")]
        public bool AllowClosingWithAltF4
        {
            get { return (bool)GetValue(AllowClosingWithAltF4Property); }
            set { SetValue(AllowClosingWithAltF4Property, value); }
        }

        /// <summary>
        /// DependencyProperty for property <see cref="AllowClosingWithAltF4" />
        /// </summary>
        public static readonly DependencyProperty AllowClosingWithAltF4Property;

        #endregion

        #region IsShown DependencyProperty

        /// <summary>
        /// Returns a value indicating whether the window was shown/is beeing shown.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt zurück, ob das Fenster angezeigt wird/wurde.")]
        public bool IsShown
        {
            get { return (bool)GetValue(IsShownProperty); }
            private set { SetValue(IsShownProperty, value); }
        }

        /// <summary>
        /// Routes every IsShown change to the virtual hook, so derived windows override
        /// OnIsShownChanged instead of registering callbacks.
        /// </summary>
        private static void IsShownPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            (sender as SiCWindow)?.OnIsShownChanged();
        }

        /// <summary>
        /// Method that is called when the IsShown property has changed.
        /// </summary>
        protected virtual void OnIsShownChanged()
        {
        }

        /// <summary>
        /// DependencyProperty for property <see cref="IsShown" />
        /// </summary>
        public static readonly DependencyProperty IsShownProperty;

        #endregion

        #region HasBeenClosed DependencyProperty

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob das Fenster bereits geöffnet und wieder geschlossen wurde.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt an, ob das Fenster bereits geöffnet und wieder geschlossen wurde.")]
        public bool HasBeenClosed
        {
            get { return (bool)GetValue(HasBeenClosedProperty); }
            set { SetValue(HasBeenClosedProperty, value); }
        }

        /// <summary>
        /// DependencyProperty for property <see cref="HasBeenClosed" />
        /// </summary>
        public static readonly DependencyProperty HasBeenClosedProperty;

        #endregion

        #endregion

        #region Event Handlers

        /// <summary>
        /// Marks the window as shown once its content has been rendered.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // Only the first render flips IsShown. Nothing here sets it back to false, so
            // OnIsShownChanged fires once, with true.
            if (IsShown == false)
            {
                SetCurrentValue(IsShownProperty, true);
            }
        }

        /// <summary>
        /// Prevents the window against being closed over, if told to.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Set before the cancel decision below, so it is true even when this close gets
            // cancelled.
            HasBeenClosed = true;

            base.OnClosing(e);

            // Alt+F4 is detected from the live keyboard state at closing time. A blocked close may
            // close the main window instead, when ClosesMainWindowOnAltF4 is set.
            if (Keyboard.IsKeyDown(Key.F4) && Keyboard.Modifiers == ModifierKeys.Alt && !AllowClosingWithAltF4)
            {
                e.Cancel = true;
                if (ClosesMainWindowOnAltF4 && System.Windows.Application.Current?.MainWindow != null)
                {
                    System.Windows.Application.Current.MainWindow.Close();
                }
            }
            else if (Owner != null)
            {
                // Focus goes back to the owner so it becomes active again once this window is
                // gone.
                Owner.Focus();
            }

            // Touch registration and the hook are released only when the close goes ahead. A
            // cancelled close keeps the window receiving WM_TOUCH.
            if (!e.Cancel)
            {
                // unregister from touch service, just in case
                if (PresentationSource.FromVisual(this) is HwndSource hwndSource)
                {
                    SiCWin32Helper.UnregisterTouch(hwndSource.Handle);
                    hwndSource.RemoveHook(WndProc);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Key presses with Alt as the only modifier are marked handled, unless one of the
            // shortcut indicator trigger keys is down.
            if (Keyboard.Modifiers == ModifierKeys.Alt && !SiCKeyboardManager.IsAnyKeyPressed(null, SiCKeyboardManager.ShortcutIndicatorTriggerKeys))
            {
                e.Handled = true;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HwndSource first exists in OnSourceInitialized, so the hook and touch
            // registration cannot happen earlier.
            if (PresentationSource.FromVisual(this) is HwndSource hwndSource)
            {
                hwndSource.AddHook(WndProc);

                // register for touch service
                SiCWin32Helper.RegisterTouch(hwndSource.Handle);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_TOUCH:
                    // Whether the message counts as handled is decided by HandleTouchRaw. The
                    // return value is zero in every case.
                    handled = SiCMessageTouchDevice.HandleTouchRaw(wParam, lParam, this);
                    break;
            }

            return IntPtr.Zero;
        }

        #endregion
    }
}
