using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's answer to a change of the instruments.
	 * </summary>
	 */
	public class SiCAPIMessageGUIInstrumentsChangeResponseLevel3 : SiCAPIMessageHandlerRT<SiSInstrumentsChangeResponseData>
	{
		public SiCAPIMessageGUIInstrumentsChangeResponseLevel3(SiSInstrumentsChangeResponseData data)
			: base(data)
		{
		}
	}
}
