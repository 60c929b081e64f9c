using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows the details of a stack order.
	 * </summary>
	 */
	public class SiCAPIMessageGUIStackShowDetailsLevel2 : SiCAPIMessageHandlerRT<SiSStackOrderInfo>
	{
	}
}
