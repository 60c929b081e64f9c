using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with case information for the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalCaseInfoLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalCaseInfoData>
	{
	}
}
