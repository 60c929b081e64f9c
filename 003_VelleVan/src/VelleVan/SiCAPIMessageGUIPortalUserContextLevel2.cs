using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that requests the user context of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalUserContextLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalUserContextData>
	{
	}
}
