using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows the live image of the acquisition.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAIShowLiveImageLevel3 : SiCAPIMessageHandlerRT<SiSShowLiveImageParams>
	{
	}
}
