using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that sets a value of the mill window.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAMSetValueLevel3 : SiCAPIMessageHandlerRT<SiSCAMSetValueMsgData>
	{
	}
}
