using System;
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Work indicator of the GUI: the core, or the GUI itself, shows or hides it through the
	 * callback that the work indicator registered.
	 * </summary>
	 */
	public class SiCAPIWorkIndicatorManager : SiCAPIProxyCallbackManager<SWorkIndicatorMsgData>
	{
		private static readonly SiCAPIWorkIndicatorManager _instance = new SiCAPIWorkIndicatorManager();

		public static SiCAPIWorkIndicatorManager Instance
		{
			get { return _instance; }
		}

		public bool RegisterProxyCallback(Action<SWorkIndicatorMsgData> callback)
		{
			return Register(callback);
		}

		public void ShowOrHideWorkIndicator(SWorkIndicatorMsgData data)
		{
			GetDelegate()?.DynamicInvoke(data);
		}
	}
}
