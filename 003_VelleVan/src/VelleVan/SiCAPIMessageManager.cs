using System;
using System.Collections.Generic;

namespace VelleVan
{
    /**
     * <summary>
     * Holds one handler per message type and sends the GUI's messages to the core.
     * </summary>
     */
    public class SiCAPIMessageManager
    {
        private static readonly SiCAPIMessageManager _instance = new SiCAPIMessageManager();

        private readonly Dictionary<Type, SiCAPIMessageHandlerBase> _handlers = new Dictionary<Type, SiCAPIMessageHandlerBase>();

        public static SiCAPIMessageManager Instance
        {
            get { return _instance; }
        }

        /**
         * <summary>
         * The handler of the message type, created on first use.
         * </summary>
         */
        public SiCAPIMessageHandlerBase GetHandler(Type messageType)
        {
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(messageType, out SiCAPIMessageHandlerBase handler))
                {
                    handler = (SiCAPIMessageHandlerBase)Activator.CreateInstance(messageType);
                    _handlers.Add(messageType, handler);
                }
                return handler;
            }
        }

        public void Post(object message)
        {
            ((SiCAPIMessageHandlerBase)message).PostImpl();
        }

        /**
         * <summary>
         * Sends the message to the core; the SI Message Server takes a sent message over as it
         * takes a posted one.
         * </summary>
         */
        public void Send(object message)
        {
            ((SiCAPIMessageHandlerBase)message).PostImpl();
        }
    }
}
