using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's answer to an order.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalOrderLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalOrderData>
	{
		public SiCAPIMessageWFAPortalOrderLevel2(SiSMessageWFAPortalOrderData data)
			: base(data)
		{
		}
	}
}
