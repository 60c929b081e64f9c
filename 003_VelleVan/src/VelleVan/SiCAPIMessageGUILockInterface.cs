using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Locks or unlocks the GUI; the core sends it, and the GUI's Lua functions send it to the core.
	 * </summary>
	 */
	public class SiCAPIMessageGUILockInterface : SiCAPIMessageHandlerRT<SiSLockInterfaceData>
	{
		public SiCAPIMessageGUILockInterface()
		{
		}

		public SiCAPIMessageGUILockInterface(SiSLockInterfaceData data)
			: base(data)
		{
		}
	}
}
