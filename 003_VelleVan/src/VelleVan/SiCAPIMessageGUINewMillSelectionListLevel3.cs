using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a selection list of the mill.
	 * </summary>
	 */
	public class SiCAPIMessageGUINewMillSelectionListLevel3 : SiCAPIMessageHandlerRT<SiSMessageGUINewMillSelectionListData>
	{
	}
}
