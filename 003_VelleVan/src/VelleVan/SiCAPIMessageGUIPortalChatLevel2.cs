using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that opens the chat of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalChatLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalChatData>
	{
	}
}
