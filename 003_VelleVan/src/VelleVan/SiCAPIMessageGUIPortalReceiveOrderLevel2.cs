using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core about an order received from the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalReceiveOrderLevel2 : SiCAPIMessageHandlerRT<SiSPortalComReceiveOrder>
	{
	}
}
