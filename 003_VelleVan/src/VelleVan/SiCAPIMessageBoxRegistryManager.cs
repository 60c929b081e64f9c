using System;
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The core asks the GUI for the remembered answer of a message box.
	 * </summary>
	 */
	public class SiCAPIMessageBoxRegistryManager : SiCAPIProxyCallbackManager<SiSMessageBoxData>
	{
		private static readonly SiCAPIMessageBoxRegistryManager _instance = new SiCAPIMessageBoxRegistryManager();

		public static SiCAPIMessageBoxRegistryManager Instance
		{
			get { return _instance; }
		}

		public bool RegisterProxyCallback(Func<SiSMessageBoxData, EMessageBoxResult> callback)
		{
			return Register(callback);
		}
	}
}
