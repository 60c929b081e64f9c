using System;

namespace VelleVan
{
    /**
     * <summary>
     * Handler of one message type: a delegate registers with it, and it registers with the SI
     * Message Server to receive its messages. SiCAPIMessageManager holds one handler per type.
     * </summary>
     */
    public abstract class SiCAPIMessageHandlerBase
    {
        public abstract bool Register(Delegate theDelegate);

        public abstract void Unregister(Delegate theDelegate);

        public abstract void UnregisterAll();

        public abstract Delegate GetDelegate();

        public bool Register<T>(SiCAPIMessageHandler<T>.MsgDelegate theDelegate)
        {
            return Register((Delegate)theDelegate);
        }

        public void Unregister<T>(SiCAPIMessageHandler<T>.MsgDelegate theDelegate)
        {
            Unregister((Delegate)theDelegate);
        }

        /**
         * <summary>
         * Posts this message to the core (SiCAPIMessageManager.Post).
         * </summary>
         */
        public void Post()
        {
            SiCAPIMessageManager.Instance.Post(this);
        }

        /**
         * <summary>
         * Sends this message to the core (SiCAPIMessageManager.Send).
         * </summary>
         */
        public void Send()
        {
            SiCAPIMessageManager.Instance.Send(this);
        }

        /**
         * <summary>
         * Registers the handler with the SI Message Server; returns the result.
         * </summary>
         */
        protected abstract bool RegisterImpl();

        protected abstract void UnregisterImpl();

        /**
         * <summary>
         * Sends the message with its data to the core.
         * </summary>
         */
        internal abstract void PostImpl();
    }
}
