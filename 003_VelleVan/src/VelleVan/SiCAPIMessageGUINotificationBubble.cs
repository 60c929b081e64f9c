using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a notification bubble.
	 * </summary>
	 */
	public class SiCAPIMessageGUINotificationBubble : SiCAPIMessageHandlerRT<SiSMessageGUINotificationBubbleData>
	{
	}
}
