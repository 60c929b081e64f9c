using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Call of the core that shows a user notification; the GUI registers its delegate with
	 * SiCAPIUserInterfaceManager.
	 * </summary>
	 */
	public class SiCAPIShowUserNotificationCallback : SiCAPIMessageHandlerRT<SiSUserNotificationData>
	{
		public delegate void Delegate(SiSUserNotificationData data);
	}
}
