using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Shortcut that the user pressed.
	 * </summary>
	 */
	public class SiCAPIMessageWFAShortcutAction : SiCAPIMessageHandlerRT<SiSMessageWFAShortcutActionData>
	{
		public SiCAPIMessageWFAShortcutAction(SiSMessageWFAShortcutActionData data)
			: base(data)
		{
		}
	}
}
