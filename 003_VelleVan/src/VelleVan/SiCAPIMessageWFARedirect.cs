using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * A link that the user followed.
	 * </summary>
	 */
	public class SiCAPIMessageWFARedirect : SiCAPIMessageHandlerRT<SiSMessageWFARedirectData>
	{
		public SiCAPIMessageWFARedirect(SiSMessageWFARedirectData data)
			: base(data)
		{
		}
	}
}
