using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the data of the about dialog.
	 * </summary>
	 */
	public class SiCAPIMessageGUIAboutDialogLevel1 : SiCAPIMessageHandlerRT<SiSMessageGUIAboutDialogData>
	{
	}
}
