using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that sets a value of the GUI.
	 * </summary>
	 */
	public class SiCAPIMessageGUISetUIValueLevel3 : SiCAPIMessageHandlerRT<SiSSetUIValueMsgData>
	{
	}
}
