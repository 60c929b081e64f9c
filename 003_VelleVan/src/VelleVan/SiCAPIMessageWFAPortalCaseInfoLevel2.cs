using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's answer to case information.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalCaseInfoLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalCaseInfoData>
	{
		public SiCAPIMessageWFAPortalCaseInfoLevel2(SiSMessageWFAPortalCaseInfoData data)
			: base(data)
		{
		}
	}
}
