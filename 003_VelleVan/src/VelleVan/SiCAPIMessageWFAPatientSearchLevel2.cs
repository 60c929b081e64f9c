using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Text of the patient search, sent to the core.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPatientSearchLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPatientSearchData>
	{
		public SiCAPIMessageWFAPatientSearchLevel2(string searchText)
			: base(new SiSMessageWFAPatientSearchData { m_sSearchText = searchText })
		{
		}
	}
}
