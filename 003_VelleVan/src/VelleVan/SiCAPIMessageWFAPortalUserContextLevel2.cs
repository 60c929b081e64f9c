using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's answer with the user context.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalUserContextLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalUserContextData>
	{
		public SiCAPIMessageWFAPortalUserContextLevel2(SiSMessageWFAPortalUserContextData data)
			: base(data)
		{
		}
	}
}
