using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables an element of the stack collect window.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowStackCollectLevel2 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel2StackCollectData>
	{
	}
}
