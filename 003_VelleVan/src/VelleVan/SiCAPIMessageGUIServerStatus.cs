using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the status of a server.
	 * </summary>
	 */
	public class SiCAPIMessageGUIServerStatus : SiCAPIMessageHandlerRT<SiSServerStatusInfo>
	{
	}
}
