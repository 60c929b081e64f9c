using System;

namespace VelleVan
{
	public class SiCAPIMessageWFAUsersManagement : SiCAPIMessageHandler<VelleVan.Consts.SiSUsersManagementInfo>
	{
		public SiCAPIMessageWFAUsersManagement()
		{
		}

		public SiCAPIMessageWFAUsersManagement(VelleVan.Consts.SiSUsersManagementInfo data)
			: base(data)
		{
		}

		/**
		 * message to the core; like the GUI message, it holds a pointer to its data
		 */

		protected override unsafe IntPtr CreateMessage()
		{
			IntPtr pMessage = SiCRTMessageLayout.Alloc(sizeof(SiCRTMessageWFAUsersManagement));
			IntPtr pData = SiCRTMessageLayout.Alloc(sizeof(SiSUsersManagementInfo));
			SiCRTConverter.Write(m_Data, (void*)pData);
			*(IntPtr*)SiCRTMessageLayout.Data((void*)pMessage) = pData;
			return pMessage;
		}
	}
}
