using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a legend.
	 * </summary>
	 */
	public class SiCAPIMessageGUILegend : SiCAPIMessageHandlerRT<SiSMessageGUILegendData>
	{
	}
}
