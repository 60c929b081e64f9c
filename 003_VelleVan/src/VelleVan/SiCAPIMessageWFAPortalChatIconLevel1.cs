using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user clicked the chat icon of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalChatIconLevel1 : SiCAPIMessageHandlerRT<SiSItemInfoBase>
	{
	}
}
