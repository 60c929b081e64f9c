using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core about the chat icon of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalChatIconLevel1 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalChatIconData>
	{
	}
}
