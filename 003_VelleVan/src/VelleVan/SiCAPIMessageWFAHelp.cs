using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's action on the help.
	 * </summary>
	 */
	public class SiCAPIMessageWFAHelp : SiCAPIMessageHandlerRT<SiSMessageWFAHelpData>
	{
		public SiCAPIMessageWFAHelp(SiSMessageWFAHelpData data)
			: base(data)
		{
		}
	}
}
