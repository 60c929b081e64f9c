using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the information of the mill.
	 * </summary>
	 */
	public class SiCAPIMessageGUINewMillShowMillInfoLevel3 : SiCAPIMessageHandlerRT<SiSNewMillInfoParams>
	{
	}
}
