using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The patient data the user entered in the patient data input card.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPatientDataInputCardLevel2 : SiCAPIMessageHandlerRT<SiSPatient>
	{
		public SiCAPIMessageWFAPatientDataInputCardLevel2(SiSPatient data)
			: base(data)
		{
		}
	}
}
