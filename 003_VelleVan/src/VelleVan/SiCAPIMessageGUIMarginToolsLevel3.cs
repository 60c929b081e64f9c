using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the tools of the margin window.
	 * </summary>
	 */
	public class SiCAPIMessageGUIMarginToolsLevel3 : SiCAPIMessageHandlerRT<SMarginToolListMsgData>
	{
	}
}
