using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with an order for the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalOrderLevel2 : SiCAPIMessageHandlerRT<SiSPortalComOrder>
	{
	}
}
