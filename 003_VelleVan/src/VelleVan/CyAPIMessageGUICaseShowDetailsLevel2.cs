using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the details of the case to show in the case data input card.
	 * </summary>
	 */
	public class CyAPIMessageGUICaseShowDetailsLevel2 : SiCAPIMessageHandlerRT<SiSCaseInfo>
	{
	}
}
