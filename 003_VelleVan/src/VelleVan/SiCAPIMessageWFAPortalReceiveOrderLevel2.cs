using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * An order received from the portal.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalReceiveOrderLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalReceiveOrderData>
	{
		public SiCAPIMessageWFAPortalReceiveOrderLevel2(SiSMessageWFAPortalReceiveOrderData data)
			: base(data)
		{
		}
	}
}
