using System;

namespace VelleVan
{
	public class SiCAPIMessageWFAShowSurvey : SiCAPIMessageHandler<VelleVan.Consts.SiSSurveyData>
	{
		/**
		 * public callback definition
		 */
		public delegate void MsgDelegate(VelleVan.Consts.SiSSurveyData rData);

		public unsafe delegate void MsgProxy(SiCRTMessageWFAShowSurvey* rMessage);

		public SiCAPIMessageWFAShowSurvey()
		{
		}

		public SiCAPIMessageWFAShowSurvey(VelleVan.Consts.SiSSurveyData data)
			: base(data)
		{
		}

		/**
		 * message to the core
		 */

		protected override unsafe IntPtr CreateMessage()
		{
			SiCRTMessageWFAShowSurvey* pMessage = (SiCRTMessageWFAShowSurvey*)SiCRTMessageLayout.Alloc(sizeof(SiCRTMessageWFAShowSurvey));
			SiCRTConverter.Write(m_Data, pMessage->SSurveyData());
			return (IntPtr)pMessage;
		}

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
		protected virtual unsafe void proxy(SiCRTMessageWFAShowSurvey* rMessage)
		{
			try
			{
				((SiCRTMessageWFAShowSurvey*)m_pMessage)->SetMessagingPointer(rMessage);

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
