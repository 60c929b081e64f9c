using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the system status.
	 * </summary>
	 */
	public class SiCAPIMessageGUISystemStatus : SiCAPIMessageHandlerRT<SiSSystemStatusInfo>
	{
	}
}
