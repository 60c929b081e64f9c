using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that shows the details of a patient.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPatientShowDetailsLevel2 : SiCAPIMessageHandlerRT<SiSPatient>
	{
	}
}
