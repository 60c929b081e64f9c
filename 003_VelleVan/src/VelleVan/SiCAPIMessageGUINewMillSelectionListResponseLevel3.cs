using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's answer to a selection list of the mill.
	 * </summary>
	 */
	public class SiCAPIMessageGUINewMillSelectionListResponseLevel3 : SiCAPIMessageHandlerRT<SiSNewMillSelectionListResponse>
	{
		public SiCAPIMessageGUINewMillSelectionListResponseLevel3(SiSNewMillSelectionListResponse data)
			: base(data)
		{
		}
	}
}
