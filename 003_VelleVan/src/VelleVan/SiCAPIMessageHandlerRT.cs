using System;

namespace VelleVan
{
	/**
	 * <summary>
	 * Proxy of the messages of SiCAPIMessageHandlerRT; outside the generic class, as the native
	 * callback cannot be made from a generic delegate type.
	 * </summary>
	 */
	public unsafe delegate void SiCRTMessageProxy(SiCRTMessage* rMessage);

	/**
	 * <summary>
	 * Handler of a message whose native message is the common SiCRTMessage: the data travels as
	 * a record that SiCRTConverter lays out for its type, and the message points to it.
	 * </summary>
	 */
	public abstract class SiCAPIMessageHandlerRT<T> : SiCAPIMessageHandler<T>
	{
		protected SiCAPIMessageHandlerRT()
		{
		}

		protected SiCAPIMessageHandlerRT(T data)
			: base(data)
		{
		}

		/**
		 * message to the core; a message without data carries a zeroed record
		 */

		protected override unsafe IntPtr CreateMessage()
		{
			Type type = m_Data != null ? m_Data.GetType() : typeof(T);
			IntPtr pMessage = SiCRTMessageLayout.Alloc(sizeof(SiCRTMessage));
			IntPtr pData = SiCRTMessageLayout.Alloc(SiCRTConverter.SizeOf(type));
			if (m_Data != null)
			{
				SiCRTConverter.Write(m_Data, (void*)pData);
			}
			*(IntPtr*)SiCRTMessageLayout.Data((void*)pMessage) = pData;
			return pMessage;
		}

		/**
		 * <summary>
		 * Answers a message that the core waits on: writes the data, with the user's choice, back
		 * into the native record that the message's data points to (none for IntPtr.Zero).
		 * </summary>
		 */
		public static unsafe void Confirm(T data, IntPtr ptrData)
		{
			if (ptrData != IntPtr.Zero)
			{
				SiCRTConverter.Write(data, (void*)ptrData);
			}
		}

		/**
		 * factory to create proxy
		 */

		protected override unsafe Delegate CreateProxy()
		{
			return new SiCRTMessageProxy(proxy);
		}

		/**
		 * proxy
		 */
		protected virtual unsafe void proxy(SiCRTMessage* rMessage)
		{
			try
			{
				((SiCRTMessage*)m_pMessage)->SetMessagingPointer(rMessage);

				T data = (T)SiCRTConverter.Assign(Activator.CreateInstance(typeof(T)), SiCRTConverter.Values(typeof(T), (byte*)rMessage->Data()));

				raise_MessageArrived(data);
			}
			catch (Exception ex)
			{
#if DEBUG
				System.Diagnostics.Debug.WriteLine(ex);
#endif // DEBUG
				OnError(ex);
			}
		}
	}
}
