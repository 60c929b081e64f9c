/*
 * Wraps one lock-interface message in a routed event argument and turns its mode and flag bits
 * into yes/no questions that handlers ask. The constructors differ only in how much routing
 * information they pass to the base class, and every query reads the same stored data.
 */
using System;
using VelleVan.Consts;
using System.Windows;

namespace SiCommonGUI.Events
{
    public class SiCUiLockChangedEventArgs : RoutedEventArgs
    {
        private readonly SiSLockInterfaceData _data;
        public SiSLockInterfaceData Data { get { return _data; } }

        public SiCUiLockChangedEventArgs(SiSLockInterfaceData data)
        {
            _data = data;
        }

        public SiCUiLockChangedEventArgs(SiSLockInterfaceData data, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            _data = data;
        }

        public SiCUiLockChangedEventArgs(SiSLockInterfaceData data, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            _data = data;
        }

        /// <summary>
        /// True only when the thread id carried by the message equals the given id.
        /// </summary>
        public bool IsSameThread(UInt32 threadID)
        {
            return _data.uiThreadID == threadID;
        }

        public bool IsVisualisationDisabled()
        {
            return _data.eMode == ELockInterfaceMode.NoLocking;
        }

        /// <summary>
        /// Locked means the Unlock bit is absent, so a message with no flags set reports as locked.
        /// </summary>
        public bool IsLocked()
        {
            return !_data.eFlags.HasFlag(ELockInterfaceFlags.Unlock);
        }

        public bool ActivateUnlockOverride()
        {
            return _data.eFlags.HasFlag(ELockInterfaceFlags.ActivateUnlockOverride);
        }

        public bool DeactivateUnlockOverride()
        {
            return _data.eFlags.HasFlag(ELockInterfaceFlags.DeactivateUnlockOverride);
        }

        public bool IsForced()
        {
            return _data.eFlags.HasFlag(ELockInterfaceFlags.Force);
        }

        /// <summary>
        /// Both this and IsWaitCursorHidden are inverted: the element is hidden unless its Show bit
        /// is present.
        /// </summary>
        public bool IsAnimationHidden()
        {
            return !_data.eFlags.HasFlag(ELockInterfaceFlags.ShowAnimation);
        }

        public bool IsWaitCursorHidden()
        {
            return !_data.eFlags.HasFlag(ELockInterfaceFlags.ShowWaitCursor);
        }
    }
}
