using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a moving legend.
	 * </summary>
	 */
	public class SiCAPIMessageGUIMovingLegend : SiCAPIMessageHandlerRT<SiSMessageGUIMovingLegendData>
	{
	}
}
