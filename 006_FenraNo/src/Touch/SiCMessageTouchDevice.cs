using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FenraNo.Helpers;

namespace FenraNo.Touch
{
    /// <summary>
    /// A touch device fed by the WM_TOUCH messages of a window, one per touch contact.
    /// </summary>
    public class SiCMessageTouchDevice : TouchDevice
    {
        private static readonly Dictionary<int, SiCMessageTouchDevice> _devices = new Dictionary<int, SiCMessageTouchDevice>();

        private Point _position;
        private TouchAction _action;
        private Point _downPosition;
        private bool _isTap;

        private SiCMessageTouchDevice(int id) : base(id)
        {
        }

        /// <summary>
        /// Returns the device of the touch contact <paramref name="id"/>, made on its first touch.
        /// </summary>
        public static SiCMessageTouchDevice GetDeviceById(int id)
        {
            if (!_devices.TryGetValue(id, out SiCMessageTouchDevice device))
            {
                device = new SiCMessageTouchDevice(id);
                _devices.Add(id, device);
            }
            return device;
        }

        /// <summary>
        /// Reports the touch points of one WM_TOUCH message to <paramref name="window"/>. Returns
        /// false if the message could not be read.
        /// </summary>
        public static bool HandleTouchRaw(IntPtr wParam, IntPtr lParam, Window window)
        {
            int count = (int)(wParam.ToInt64() & 0xffff);
            var inputs = new SiCWin32Helper.Types.TouchInput[count];
            if (!SiCWin32Helper.GetTouchInputInfo(lParam, count, inputs, Marshal.SizeOf(typeof(SiCWin32Helper.Types.TouchInput))))
            {
                return false;
            }

            foreach (SiCWin32Helper.Types.TouchInput input in inputs)
            {
                // Touch positions come in hundredths of a screen pixel.
                GetDeviceById(input.dwID).HandleTouch(input.dwFlags, window.PointFromScreen(new Point(input.x / 100.0, input.y / 100.0)), window);
            }
            SiCWin32Helper.CloseTouchInputHandle(lParam);
            return true;
        }

        /// <summary>
        /// Reports a down, move or up of this contact at <paramref name="position"/>, in the
        /// coordinates of <paramref name="window"/>.
        /// </summary>
        public void HandleTouch(SiCWin32Helper.Types.TouchEventFlag flags, Point position, Window window)
        {
            _position = position;
            if (flags.HasFlag(SiCWin32Helper.Types.TouchEventFlag.DOWN))
            {
                _action = TouchAction.Down;
                _downPosition = _position;
                _isTap = true;
                SetActiveSource(PresentationSource.FromVisual(window));
                Activate();
                ReportDown();
            }
            else if (flags.HasFlag(SiCWin32Helper.Types.TouchEventFlag.UP))
            {
                _action = TouchAction.Up;
                if (IsActive)
                {
                    ReportUp();
                    Deactivate();
                }
                _devices.Remove(Id);
            }
            else if (IsActive && flags.HasFlag(SiCWin32Helper.Types.TouchEventFlag.MOVE))
            {
                _action = TouchAction.Move;
                Vector moved = _position - _downPosition;
                if (Math.Abs(moved.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(moved.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    _isTap = false;
                }
                ReportMove();
            }
        }

        /// <summary>
        /// Returns whether the current, or last, touch of this contact stayed where it went down.
        /// </summary>
        public bool IsCurrentTouchTap()
        {
            return _isTap;
        }

        public override TouchPoint GetTouchPoint(IInputElement relativeTo)
        {
            Point point = _position;
            if (relativeTo is Visual visual && ActiveSource?.RootVisual != null)
            {
                point = ActiveSource.RootVisual.TransformToDescendant(visual).Transform(point);
            }
            return new TouchPoint(this, point, new Rect(point, new Size(1, 1)), _action);
        }

        public override TouchPointCollection GetIntermediateTouchPoints(IInputElement relativeTo)
        {
            return new TouchPointCollection();
        }
    }
}
