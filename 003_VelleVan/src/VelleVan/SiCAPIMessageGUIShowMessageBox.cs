using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows a message box.
	 * </summary>
	 */
	public class SiCAPIMessageGUIShowMessageBox : SiCAPIMessageHandlerRT<SiSMessageBoxData>
	{
	}
}
