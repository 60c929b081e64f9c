using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The case details the user entered in the case data input card.
	 * </summary>
	 */
	public class CyAPIMessageWFACaseDetailsLevel2 : SiCAPIMessageHandlerRT<SiSCaseInfo>
	{
		public CyAPIMessageWFACaseDetailsLevel2(SiSCaseInfo data)
			: base(data)
		{
		}
	}
}
