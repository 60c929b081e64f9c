using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the progress of the mill.
	 * </summary>
	 */
	public class SiCAPIMessageGUINewMillUpdateProgressLevel3 : SiCAPIMessageHandlerRT<SiSNewMillUpdateProgressParams>
	{
	}
}
