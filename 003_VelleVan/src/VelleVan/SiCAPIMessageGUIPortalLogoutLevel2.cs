using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that logs out of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalLogoutLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalLogoutData>
	{
	}
}
