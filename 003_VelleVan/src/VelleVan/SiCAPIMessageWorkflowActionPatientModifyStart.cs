using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Starts to modify the data of the patient.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionPatientModifyStart : SiCAPIMessageHandlerRT<SiSPatient>
	{
		public SiCAPIMessageWorkflowActionPatientModifyStart(SiSPatient data)
			: base(data)
		{
		}
	}
}
