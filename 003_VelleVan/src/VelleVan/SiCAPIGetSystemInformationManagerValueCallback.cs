using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Call of the core that hands a value of the system information to the GUI; the GUI
	 * registers its delegate with SiCAPIUserInterfaceManager.
	 * </summary>
	 */
	public class SiCAPIGetSystemInformationManagerValueCallback : SiCAPIMessageHandlerRT<SiSSystemInformationManagerData>
	{
		public delegate void Delegate(SiSSystemInformationManagerData data);
	}
}
