using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables a workflow action of level 1.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowLevel1 : SiCAPIMessageHandlerRT<SWorkflowMessageMapLevel1Data>
	{
	}
}
