using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's action on the tool bar of a legend.
	 * </summary>
	 */
	public class SiCAPIMessageWFALegend : SiCAPIMessageHandlerRT<SiSMessageWFALegendData>
	{
		public SiCAPIMessageWFALegend(SiSMessageWFALegendData data)
			: base(data)
		{
		}
	}
}
