using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using SiMessageServer;

namespace VelleVan
{
    /**
     * <summary>
     * Handler of the message type with data T. The proxy from CreateProxy takes the native
     * message from the SI Message Server, converts its data and raises it to the registered
     * delegate; a message that the GUI sends carries its data to the core (CreateMessage).
     * The message type is the class name.
     * </summary>
     */
    public abstract class SiCAPIMessageHandler<T> : SiCAPIMessageHandlerImpl
    {
        public delegate void MsgDelegate(T data);

        /**
         * <summary>
         * Native message of the type that the proxy takes; allocated while registered.
         * </summary>
         */
        protected unsafe void* m_pMessage;

        /**
         * <summary>
         * Data that the message carries to the core.
         * </summary>
         */
        protected T m_Data;

        private Delegate _proxy;
        private IntPtr _callback;

        protected SiCAPIMessageHandler()
        {
        }

        protected SiCAPIMessageHandler(T data)
        {
            m_Data = data;
        }

        /**
         * <summary>
         * Delegate that takes a pointer to the native message; null for a message that only the
         * GUI sends.
         * </summary>
         */
        protected virtual Delegate CreateProxy()
        {
            return null;
        }

        /**
         * <summary>
         * Native message that carries m_Data to the core; the core takes it over.
         * </summary>
         */
        protected virtual IntPtr CreateMessage()
        {
            throw new NotSupportedException(string.Format("{0} is not sent to the core", GetType()));
        }

        /**
         * <summary>
         * Name under which the message travels through the SI Message Server.
         * </summary>
         */
        protected virtual string MessageType
        {
            get { return GetType().Name; }
        }

        /**
         * <summary>
         * Every delegate registered receives the messages: the first registers the handler with
         * the SI Message Server, the others join it (as MsgDelegates where their delegate types
         * differ), and the last one removed unregisters it. A delegate is removed by its target
         * and method.
         * </summary>
         */
        private Delegate _receivers;

        public override bool Register(Delegate theDelegate)
        {
            if (_receivers == null || theDelegate == null)
            {
                bool registered = base.Register(theDelegate);
                _receivers = _receivers ?? theDelegate;
                return registered;
            }
            Delegate[] receivers = _receivers.GetInvocationList().Concat(new[] { theDelegate }).ToArray();
            _receivers = Delegate.Combine(receivers.All(d => d.GetType() == theDelegate.GetType()) ? receivers : Array.ConvertAll(receivers, AsMsgDelegate));
            return _proxy != null;
        }

        private static Delegate AsMsgDelegate(Delegate theDelegate)
        {
            return theDelegate as MsgDelegate ?? Delegate.CreateDelegate(typeof(MsgDelegate), theDelegate.Target, theDelegate.Method);
        }

        public override void Unregister(Delegate theDelegate)
        {
            if (_receivers != null && theDelegate != null)
            {
                _receivers = Delegate.Remove(_receivers, Array.Find(_receivers.GetInvocationList(), d => d.Target == theDelegate.Target && d.Method == theDelegate.Method));
            }
            if (_receivers == null)
            {
                base.Unregister(theDelegate);
            }
        }

        public override void UnregisterAll()
        {
            _receivers = null;
            base.UnregisterAll();
        }

        public override Delegate GetDelegate()
        {
            return _receivers;
        }

        protected void raise_MessageArrived(T data)
        {
            SiCAPIMessageLogger.Log(MessageType, data, "arrived");
            GetDelegate()?.DynamicInvoke(data);
        }

        protected virtual void OnError(Exception exception)
        {
            System.Diagnostics.Trace.TraceError("{0}: {1}", GetType(), exception);
        }

        protected override unsafe bool RegisterImpl()
        {
            _proxy = CreateProxy();
            if (_proxy == null)
            {
                return false;
            }
            Type message = _proxy.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType.GetElementType();
            m_pMessage = (void*)SiCRTMessageLayout.Alloc(Marshal.SizeOf(message));
            _callback = Marshal.GetFunctionPointerForDelegate(_proxy);
            return SiCMessageServer.Register(MessageType, _callback);
        }

        protected override unsafe void UnregisterImpl()
        {
            SiCMessageServer.Unregister(MessageType, _callback);
            Marshal.FreeHGlobal((IntPtr)m_pMessage);
            m_pMessage = null;
            _proxy = null;
            _callback = IntPtr.Zero;
        }

        internal override void PostImpl()
        {
            SiCAPIMessageLogger.Log(MessageType, m_Data, "posted");
            SiCMessageServer.Post(MessageType, CreateMessage());
        }
    }
}
