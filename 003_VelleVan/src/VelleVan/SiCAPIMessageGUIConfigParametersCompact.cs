using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the compact parameters of the configuration.
	 * </summary>
	 */
	public class SiCAPIMessageGUIConfigParametersCompact : SiCAPIMessageHandlerRT<SiSConfigParametersCompactInfo>
	{
	}
}
