using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The insertion axis that the user set on the dartboard.
	 * </summary>
	 */
	public class SiCAPIMessageWFAInsertionAxisLevel3 : SiCAPIMessageHandlerRT<SiSDartboardInfo>
	{
		public SiCAPIMessageWFAInsertionAxisLevel3(SiSDartboardInfo data)
			: base(data)
		{
		}
	}
}
