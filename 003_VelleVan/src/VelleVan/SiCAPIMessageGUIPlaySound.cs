using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Plays a sound; the core sends it, and the GUI sends it for its notifications.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPlaySound : SiCAPIMessageHandlerRT<SiSSoundData>
	{
		public SiCAPIMessageGUIPlaySound()
		{
		}

		public SiCAPIMessageGUIPlaySound(SiSSoundData data)
			: base(data)
		{
		}
	}
}
