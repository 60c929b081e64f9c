using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's answer to common context data.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalCommonContextLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalCommonContextData>
	{
		public SiCAPIMessageWFAPortalCommonContextLevel2(SiSMessageWFAPortalCommonContextData data)
			: base(data)
		{
		}
	}
}
