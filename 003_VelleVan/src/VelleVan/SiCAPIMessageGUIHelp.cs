using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the items of the help bar or the quick help.
	 * </summary>
	 */
	public class SiCAPIMessageGUIHelp : SiCAPIMessageHandlerRT<SiSMessageGUIHelpData>
	{
	}
}
