namespace VelleVan
{
	/**
	 * <summary>
	 * The core's user interface: the calls of the core that the GUI's delegates take.
	 * </summary>
	 */
	public class SiCAPIUserInterfaceManager
	{
		private static readonly SiCAPIUserInterfaceManager _instance = new SiCAPIUserInterfaceManager();

		public static SiCAPIUserInterfaceManager Instance
		{
			get { return _instance; }
		}

		public bool RegisterDelegate(SiCAPIShowUserNotificationCallback.Delegate theDelegate)
		{
			return SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIShowUserNotificationCallback)).Register(theDelegate);
		}

		public void UnregisterDelegate(SiCAPIShowUserNotificationCallback.Delegate theDelegate)
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIShowUserNotificationCallback)).Unregister(theDelegate);
		}

		public bool RegisterDelegate(SiCAPIGetSystemInformationManagerValueCallback.Delegate theDelegate)
		{
			return SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIGetSystemInformationManagerValueCallback)).Register(theDelegate);
		}

		public void UnregisterDelegate(SiCAPIGetSystemInformationManagerValueCallback.Delegate theDelegate)
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIGetSystemInformationManagerValueCallback)).Unregister(theDelegate);
		}
	}
}
