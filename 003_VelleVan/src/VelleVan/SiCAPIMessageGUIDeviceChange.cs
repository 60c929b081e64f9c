using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core about a device that was registered or unregistered.
	 * </summary>
	 */
	public class SiCAPIMessageGUIDeviceChange : SiCAPIMessageHandlerRT<SiSDeviceChangeData>
	{
	}
}
