using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a system activity.
	 * </summary>
	 */
	public class SiCAPIMessageGUISystemActivity : SiCAPIMessageHandlerRT<SiSSystemActivityInfo>
	{
	}
}
