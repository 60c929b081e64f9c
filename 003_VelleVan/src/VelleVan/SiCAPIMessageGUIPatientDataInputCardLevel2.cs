using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the patient whose data the patient data input card shows.
	 * </summary>
	 */
	public class SiCAPIMessageGUIPatientDataInputCardLevel2 : SiCAPIMessageHandlerRT<SiSPatient>
	{
	}
}
