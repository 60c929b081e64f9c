using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that resets the remembered answers of message boxes.
	 * </summary>
	 */
	public class SiCAPIMessageGUIMessageBoxReset : SiCAPIMessageHandlerRT<SiSMessageBoxResetInfo>
	{
	}
}
