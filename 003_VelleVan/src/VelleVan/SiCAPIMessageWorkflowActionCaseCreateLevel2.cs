using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Creates a case.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionCaseCreateLevel2 : SiCAPIMessageHandlerRT<SiSItemInfoBase>
	{
	}
}
