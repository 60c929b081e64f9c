using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a countdown.
	 * </summary>
	 */
	public class SiCAPIMessageGUICountdown : SiCAPIMessageHandlerRT<SiSMessageGUICountdownData>
	{
	}
}
