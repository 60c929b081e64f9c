using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the tools of the CAD window.
	 * </summary>
	 */
	public class SiCAPIMessageGUICADToolsLevel3 : SiCAPIMessageHandlerRT<SToolListMsgData>
	{
	}
}
