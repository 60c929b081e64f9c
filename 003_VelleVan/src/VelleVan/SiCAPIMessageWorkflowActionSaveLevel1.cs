using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Saves the case, or only its active job.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionSaveLevel1 : SiCAPIMessageHandlerRT<SiSMessageWorkflowActionSaveData>
	{
		public SiCAPIMessageWorkflowActionSaveLevel1(bool activeOnly)
			: base(new SiSMessageWorkflowActionSaveData { m_bActiveOnly = activeOnly })
		{
		}
	}
}
