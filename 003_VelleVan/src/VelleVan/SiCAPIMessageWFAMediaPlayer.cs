using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Request or information of a media player of the GUI.
	 * </summary>
	 */
	public class SiCAPIMessageWFAMediaPlayer : SiCAPIMessageHandlerRT<SiSMessageWFAMediaPlayerData>
	{
		public SiCAPIMessageWFAMediaPlayer(SiSMessageWFAMediaPlayerData data)
			: base(data)
		{
		}
	}
}
