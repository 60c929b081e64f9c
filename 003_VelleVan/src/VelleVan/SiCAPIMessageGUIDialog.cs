using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows a dialog.
	 * </summary>
	 */
	public class SiCAPIMessageGUIDialog : SiCAPIMessageHandlerRT<SiSDialogInfo>
	{
	}
}
