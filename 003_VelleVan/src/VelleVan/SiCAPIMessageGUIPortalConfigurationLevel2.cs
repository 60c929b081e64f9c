using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the configuration of the portal.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalConfigurationLevel2 : SiCAPIMessageHandlerRT<SiSPortalComConfiguration>
	{
	}
}
