using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that updates the created restoration elements.
	 * </summary>
	 */
	public class SiCAPIMessageGUIRestorationCreatedUpdateLevel3 : SiCAPIMessageHandlerRT<SiSRestorationCreatedUpdateData>
	{
	}
}
