using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that creates, controls or removes a media player.
	 * </summary>
	 */
	public class SiCAPIMessageGUIMediaPlayer : SiCAPIMessageHandlerRT<SiSMessageGUIMediaPlayerData>
	{
	}
}
