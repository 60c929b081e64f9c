using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that registers or unregisters the shortcut of an action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIShortcutAction : SiCAPIMessageHandlerRT<SiSMessageGUIShortcutActionData>
	{
	}
}
