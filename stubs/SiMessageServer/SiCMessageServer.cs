// Stands in for the native core's message server: routes a message to the callback registered for its type and keeps the messages that the GUI posts to the core.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SiMessageServer
{
    public static unsafe class SiCMessageServer
    {
        private static readonly Dictionary<string, IntPtr> _callbacks = new Dictionary<string, IntPtr>();
        private static readonly ConcurrentQueue<KeyValuePair<string, IntPtr>> _posted = new ConcurrentQueue<KeyValuePair<string, IntPtr>>();

        /// <summary>
        /// Registers the native callback (void (*)(message*)) for a message type; false when
        /// another callback holds the type.
        /// </summary>
        public static bool Register(string messageType, IntPtr callback)
        {
            lock (_callbacks)
            {
                if (_callbacks.ContainsKey(messageType))
                {
                    return false;
                }
                _callbacks.Add(messageType, callback);
                return true;
            }
        }

        /// <summary>
        /// Removes the callback of the type if it is the one given.
        /// </summary>
        public static void Unregister(string messageType, IntPtr callback)
        {
            lock (_callbacks)
            {
                if (_callbacks.TryGetValue(messageType, out IntPtr registered) && registered == callback)
                {
                    _callbacks.Remove(messageType);
                }
            }
        }

        /// <summary>
        /// The core's side: hands the message to the callback registered for its type; false
        /// when none is registered.
        /// </summary>
        public static bool Send(string messageType, IntPtr message)
        {
            IntPtr callback;
            lock (_callbacks)
            {
                if (!_callbacks.TryGetValue(messageType, out callback))
                {
                    return false;
                }
            }
            ((delegate* unmanaged[Stdcall]<IntPtr, void>)callback)(message);
            return true;
        }

        /// <summary>
        /// The GUI's side: gives a message to the core, which takes it over.
        /// </summary>
        public static void Post(string messageType, IntPtr message)
        {
            _posted.Enqueue(new KeyValuePair<string, IntPtr>(messageType, message));
        }

        /// <summary>
        /// The core's side: takes the oldest message the GUI posted.
        /// </summary>
        public static bool TryTake(out string messageType, out IntPtr message)
        {
            bool taken = _posted.TryDequeue(out KeyValuePair<string, IntPtr> entry);
            messageType = entry.Key;
            message = entry.Value;
            return taken;
        }
    }
}
