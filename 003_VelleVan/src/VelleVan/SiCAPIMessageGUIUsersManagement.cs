using System;

namespace VelleVan
{
	public class SiCAPIMessageGUIUsersManagement : SiCAPIMessageHandler<VelleVan.Consts.SiSUsersManagementInfo>
	{
		public unsafe delegate void MsgProxy(SiCRTMessageGUIUsersManagement* rMessage);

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
		protected virtual unsafe void proxy(SiCRTMessageGUIUsersManagement* rMessage)
		{
			try
			{
				((SiCRTMessageGUIUsersManagement*)m_pMessage)->SetMessagingPointer(rMessage);

				VelleVan.Consts.SiSUsersManagementInfo data = new VelleVan.Consts.SiSUsersManagementInfo();
				data = data.from_rt(data.to_rt(rMessage->SUsersManagementInfo()));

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
