using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The end of an upload to the portal.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalUploadEndedLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalUploadEndedData>
	{
		public SiCAPIMessageWFAPortalUploadEndedLevel2(SiSMessageWFAPortalUploadEndedData data)
			: base(data)
		{
		}
	}
}
