using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows or hides a control.
	 * </summary>
	 */
	public class SiCAPIMessageGUIControlLevel3 : SiCAPIMessageHandlerRT<SiSMessageGUIControlData>
	{
	}
}
