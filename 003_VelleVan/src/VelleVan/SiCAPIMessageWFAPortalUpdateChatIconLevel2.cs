using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The number of chat messages of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalUpdateChatIconLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalUpdateChatIconData>
	{
		public SiCAPIMessageWFAPortalUpdateChatIconLevel2(SiSMessageWFAPortalUpdateChatIconData data)
			: base(data)
		{
		}
	}
}
