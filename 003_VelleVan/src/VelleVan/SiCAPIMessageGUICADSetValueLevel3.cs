using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that sets a value of the CAD window.
	 * </summary>
	 */
	public class SiCAPIMessageGUICADSetValueLevel3 : SiCAPIMessageHandlerRT<SiSSetValueMsgData>
	{
	}
}
