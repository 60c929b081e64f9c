using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows the browser.
	 * </summary>
	 */
	public class SiCAPIMessageGUIShowBrowser : SiCAPIMessageHandlerRT<SiSShowBrowserInfo>
	{
	}
}
