using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The button that closed a notification bubble.
	 * </summary>
	 */
	public class SiCAPIMessageWFANotificationBubble : SiCAPIMessageHandlerRT<SiSMessageWFANotificationBubbleData>
	{
		public SiCAPIMessageWFANotificationBubble(SiSMessageWFANotificationBubbleData data)
			: base(data)
		{
		}
	}
}
