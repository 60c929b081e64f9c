using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the status of the acquisition device.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAIAcquireDeviceStatusLevel2 : SiCAPIMessageHandlerRT<SiSAcqDeviceInfo>
	{
	}
}
