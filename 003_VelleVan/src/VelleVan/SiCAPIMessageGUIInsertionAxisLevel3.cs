using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the insertion axis (dartboard).
	 * </summary>
	 */
	public class SiCAPIMessageGUIInsertionAxisLevel3 : SiCAPIMessageHandlerRT<SiSDartboardInfo>
	{
	}
}
