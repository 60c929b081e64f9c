using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that sets a value of the acquisition window.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAISetValueLevel3 : SiCAPIMessageHandlerRT<SCAISetValueMsgData>
	{
	}
}
