using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows or hides the dockbar.
	 * </summary>
	 */
	public class SiCAPIMessageGUIDockbarMenu : SiCAPIMessageHandlerRT<SiSMessageGUIDockbarMenuData>
	{
	}
}
