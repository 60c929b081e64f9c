using System;

namespace VelleVan
{
	/**
	 * <summary>
	 * Proxy of the queries of SiCAPIProxyCallbackManager; outside the generic class, as the native
	 * callback cannot be made from a generic delegate type.
	 * </summary>
	 */
	public unsafe delegate void SiCRTQueryProxy(SiCRTQueryMessage* rMessage);

	/**
	 * <summary>
	 * Query of the core that the GUI answers: the core sends the data, the callback that the GUI
	 * registered answers, and the answer goes back in the message.
	 * </summary>
	 */
	public abstract class SiCAPIProxyCallbackManager<T> : SiCAPIMessageHandler<T>
	{
		protected override unsafe Delegate CreateProxy()
		{
			return new SiCRTQueryProxy(proxy);
		}

		private unsafe void proxy(SiCRTQueryMessage* rMessage)
		{
			try
			{
				((SiCRTQueryMessage*)m_pMessage)->SetMessagingPointer(rMessage);

				T data = (T)SiCRTConverter.Assign(Activator.CreateInstance(typeof(T)), SiCRTConverter.Values(typeof(T), (byte*)rMessage->Data()));

				object answer = GetDelegate()?.DynamicInvoke(data);
				if (answer != null)
				{
					rMessage->SetAnswer(Convert.ToInt32(answer));
				}
			}
			catch (Exception ex)
			{
				OnError(ex);
			}
		}
	}
}
