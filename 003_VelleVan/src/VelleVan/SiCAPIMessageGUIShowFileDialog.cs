using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows a file dialog.
	 * </summary>
	 */
	public class SiCAPIMessageGUIShowFileDialog : SiCAPIMessageHandlerRT<SiSFileDialogData>
	{
	}
}
