using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's action on the live view of the scanner.
	 * </summary>
	 */
	public class SiCAPIMessageWFAScanLiveView : SiCAPIMessageHandlerRT<SMessageScanLiveViewData>
	{
		public SiCAPIMessageWFAScanLiveView(SMessageScanLiveViewData data)
			: base(data)
		{
		}
	}
}
