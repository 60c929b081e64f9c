using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a step menu.
	 * </summary>
	 */
	public class SiCAPIMessageGUIStepMenuLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIMenuData>
	{
	}
}
