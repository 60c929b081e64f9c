using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the information of a mill device.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAMShowDeviceInfoLevel3 : SiCAPIMessageHandlerRT<SiSDeviceInfo>
	{
	}
}
