using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's answer to a create, update or delete of a portal client.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalControlLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalControlData>
	{
		public SiCAPIMessageWFAPortalControlLevel2(SiSMessageWFAPortalControlData data)
			: base(data)
		{
		}
	}
}
