using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that creates, updates or deletes a portal client.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPortalControlLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIPortalControlData>
	{
	}
}
