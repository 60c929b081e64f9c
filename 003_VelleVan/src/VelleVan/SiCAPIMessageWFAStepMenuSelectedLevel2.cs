using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Step menu item that the user selected.
	 * </summary>
	 */
	public class SiCAPIMessageWFAStepMenuSelectedLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAMenuSelectedData>
	{
		public SiCAPIMessageWFAStepMenuSelectedLevel2(SiSMessageWFAMenuSelectedData data)
			: base(data)
		{
		}
	}
}
