using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's answer to the information of the mill.
	 * </summary>
	 */
	public class SiCAPIMessageGUINewMillShowMillInfoResponseLevel3 : SiCAPIMessageHandlerRT<SiSNewMillInfoResponse>
	{
		public SiCAPIMessageGUINewMillShowMillInfoResponseLevel3(SiSNewMillInfoResponse data)
			: base(data)
		{
		}
	}
}
