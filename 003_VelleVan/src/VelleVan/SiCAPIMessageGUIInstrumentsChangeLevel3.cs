using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that changes the instruments (burs) of the mill.
	 * </summary>
	 */
	public class SiCAPIMessageGUIInstrumentsChangeLevel3 : SiCAPIMessageHandlerRT<SiSMessageGUIInstrumentsChangeData>
	{
	}
}
