using System;
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The core asks the GUI for the remembered answer of a dialog.
	 * </summary>
	 */
	public class SiCAPIDialogManager : SiCAPIProxyCallbackManager<SiSDialogInfo>
	{
		private static readonly SiCAPIDialogManager _instance = new SiCAPIDialogManager();

		public static SiCAPIDialogManager Instance
		{
			get { return _instance; }
		}

		public bool RegisterProxyCallback(Func<SiSDialogInfo, int> callback)
		{
			return Register(callback);
		}
	}
}
