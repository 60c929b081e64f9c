using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Opens a case.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionCaseOpenLevel2 : SiCAPIMessageHandlerRT<SiSItemInfoBase>
	{
	}
}
