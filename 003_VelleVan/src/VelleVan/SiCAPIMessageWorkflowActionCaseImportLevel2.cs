using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Imports a case: the file, or the one that the user picks when none is given.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionCaseImportLevel2 : SiCAPIMessageHandlerRT<SiSMessageWorkflowActionCaseImportData>
	{
		public SiCAPIMessageWorkflowActionCaseImportLevel2()
		{
		}

		public SiCAPIMessageWorkflowActionCaseImportLevel2(string fileName)
			: base(new SiSMessageWorkflowActionCaseImportData { m_sFileName = fileName })
		{
		}
	}
}
