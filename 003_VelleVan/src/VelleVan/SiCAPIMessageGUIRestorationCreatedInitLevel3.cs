using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that initializes the selection of the created restoration elements.
	 * </summary>
	 */
	public class SiCAPIMessageGUIRestorationCreatedInitLevel3 : SiCAPIMessageHandlerRT<SiSRestorationElementSelectionCtrlInitMsgData>
	{
	}
}
