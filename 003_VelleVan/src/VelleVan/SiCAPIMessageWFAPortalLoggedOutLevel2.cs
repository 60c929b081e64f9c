/*
 * Wraps portal logged-out data in a handler whose constructor hands the data unchanged to the
 * base.
 */
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's logout state.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalLoggedOutLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalLoggedOutData>
	{
		public SiCAPIMessageWFAPortalLoggedOutLevel2(SiSMessageWFAPortalLoggedOutData data)
			: base(data)
		{
		}
	}
}
