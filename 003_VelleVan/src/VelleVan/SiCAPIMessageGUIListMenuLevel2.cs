using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a list menu.
	 * </summary>
	 */
	public class SiCAPIMessageGUIListMenuLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIListMenuData>
	{
	}
}
