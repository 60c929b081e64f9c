using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace FenraNo.Manager
{
    /// <summary>
    /// Keyboard queries shared by the windows, and the keys of all windows in one place: it
    /// passes their key events on, swallows them while the keyboard is locked, and tells for a
    /// "prevent" key whether it was held (<see cref="KeyPressedTimeout"/>, then
    /// <see cref="KeyReleasedTimeout"/>) or only pressed (<see cref="RealKeyUp"/>).
    /// </summary>
    public class SiCKeyboardManager
    {
        /// <summary>
        /// Keys that, held with Alt, are passed on instead of being consumed as a lone Alt press;
        /// F4 so that Alt+F4 still reaches the window's closing.
        /// </summary>
        public static readonly Key[] ShortcutIndicatorTriggerKeys = { Key.F4 };

        private static SiCKeyboardManager _instance;
        private readonly HashSet<object> _lockOwners = new HashSet<object>();
        private readonly HashSet<Key> _preventKeys = new HashSet<Key>();
        private readonly List<Key> _heldKeys = new List<Key>();
        private readonly DispatcherTimer _holdTimer;
        private bool _isTimedOut;

        private SiCKeyboardManager()
        {
            _holdTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds((SystemParameters.KeyboardDelay + 1) * 250) };
            _holdTimer.Tick += (sender, e) =>
            {
                _holdTimer.Stop();
                _isTimedOut = true;
                KeyPressedTimeout?.Invoke(this, new SiCKeyPressedTimoutEventArgs(_heldKeys.AsReadOnly()));
            };
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyDownEvent, new KeyEventHandler(OnPreviewKeyDown));
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.PreviewKeyUpEvent, new KeyEventHandler(OnPreviewKeyUp));
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyDownEvent, new KeyEventHandler((sender, e) => Pass(KeyDown, sender, e)));
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyUpEvent, new KeyEventHandler((sender, e) => Pass(KeyUp, sender, e)));
        }

        /// <summary>
        /// The manager; made on first use on the thread of the user interface.
        /// </summary>
        public static SiCKeyboardManager Instance => _instance ?? (_instance = new SiCKeyboardManager());

        public event KeyEventHandler PreviewKeyDown;

        public event KeyEventHandler PreviewKeyUp;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        /// <summary>
        /// A prevent key is held longer than the keyboard's repeat delay.
        /// </summary>
        public event EventHandler<SiCKeyPressedTimoutEventArgs> KeyPressedTimeout;

        /// <summary>
        /// A prevent key held past the timeout was released.
        /// </summary>
        public event KeyEventHandler KeyReleasedTimeout;

        /// <summary>
        /// A prevent key was released before the timeout: a plain key press.
        /// </summary>
        public event KeyEventHandler RealKeyUp;

        /// <summary>
        /// Whether an owner locked the keyboard.
        /// </summary>
        public bool IsLocked => _lockOwners.Count > 0;

        /// <summary>
        /// Returns whether one of <paramref name="keys"/> is down on <paramref name="keyboard"/>, or
        /// on the primary keyboard if it is null.
        /// </summary>
        public static bool IsAnyKeyPressed(KeyboardDevice keyboard, IEnumerable<Key> keys)
        {
            KeyboardDevice device = keyboard ?? Keyboard.PrimaryDevice;
            return keys.Any(device.IsKeyDown);
        }

        /// <summary>
        /// Moves the keyboard focus from the focused element in <paramref name="direction"/>;
        /// returns whether it moved.
        /// </summary>
        public static bool ExecuteTab(FocusNavigationDirection direction)
        {
            return Keyboard.FocusedElement is UIElement focused && focused.MoveFocus(new TraversalRequest(direction));
        }

        /// <summary>
        /// Locks the keyboard for <paramref name="owner"/>, or takes its lock back; it stays
        /// locked while any owner holds a lock.
        /// </summary>
        public void SetKeyboardLock(object owner, bool isLocked)
        {
            if (isLocked)
            {
                _lockOwners.Add(owner);
            }
            else
            {
                _lockOwners.Remove(owner);
            }
        }

        public void AddPreventKey(Key key)
        {
            _preventKeys.Add(key);
        }

        public void RemovePreventKey(Key key)
        {
            _preventKeys.Remove(key);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!Pass(PreviewKeyDown, sender, e) || !_preventKeys.Contains(e.Key))
            {
                return;
            }
            if (!e.IsRepeat && !_heldKeys.Contains(e.Key))
            {
                _heldKeys.Add(e.Key);
                _isTimedOut = false;
                _holdTimer.Stop();
                _holdTimer.Start();
            }
            e.Handled = true;
        }

        private void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (!Pass(PreviewKeyUp, sender, e) || !_heldKeys.Remove(e.Key))
            {
                return;
            }
            _holdTimer.Stop();
            (_isTimedOut ? KeyReleasedTimeout : RealKeyUp)?.Invoke(this, e);
            if (_heldKeys.Count == 0)
            {
                _isTimedOut = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Swallows the key event while the keyboard is locked; else passes it to
        /// <paramref name="handler"/>. Returns whether it was passed on.
        /// </summary>
        private bool Pass(KeyEventHandler handler, object sender, KeyEventArgs e)
        {
            if (IsLocked)
            {
                e.Handled = true;
                return false;
            }
            handler?.Invoke(sender, e);
            return true;
        }
    }
}
