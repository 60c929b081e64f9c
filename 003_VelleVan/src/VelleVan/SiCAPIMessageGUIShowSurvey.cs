using System;

namespace VelleVan
{
	public class SiCAPIMessageGUIShowSurvey : SiCAPIMessageHandler<VelleVan.Consts.SiSSurveyData>
	{
		public unsafe delegate void MsgProxy(SiCRTMessageGUIShowSurvey* rMessage);

		/**
		 * factory to create proxy
		 */

		protected override unsafe Delegate CreateProxy()
		{
			return new MsgProxy(proxy);
		}

		/**
		 * proxy
		 */
		protected virtual unsafe void proxy(SiCRTMessageGUIShowSurvey* rMessage)
		{
			try
			{
				((SiCRTMessageGUIShowSurvey*)m_pMessage)->SetMessagingPointer(rMessage);

				VelleVan.Consts.SiSSurveyData data = new VelleVan.Consts.SiSSurveyData();
				data = data.from_rt(data.to_rt(rMessage->SSurveyData()));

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
