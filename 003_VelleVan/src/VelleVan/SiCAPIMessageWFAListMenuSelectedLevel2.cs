using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * List menu item that the user selected.
	 * </summary>
	 */
	public class SiCAPIMessageWFAListMenuSelectedLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAListMenuSelectedData>
	{
		public SiCAPIMessageWFAListMenuSelectedLevel2(SiSMessageWFAListMenuSelectedData data)
			: base(data)
		{
		}
	}
}
