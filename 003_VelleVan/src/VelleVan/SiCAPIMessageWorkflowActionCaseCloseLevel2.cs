using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Closes the case, or only its active job.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionCaseCloseLevel2 : SiCAPIMessageHandlerRT<SiSMessageWorkflowActionCaseCloseData>
	{
		public SiCAPIMessageWorkflowActionCaseCloseLevel2(bool activeJobOnly)
			: base(new SiSMessageWorkflowActionCaseCloseData { m_bActiveJobOnly = activeJobOnly })
		{
		}
	}
}
