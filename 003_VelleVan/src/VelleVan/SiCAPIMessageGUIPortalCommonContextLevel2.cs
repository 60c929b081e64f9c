using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with common context data for the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalCommonContextLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalCommonContextData>
	{
	}
}
