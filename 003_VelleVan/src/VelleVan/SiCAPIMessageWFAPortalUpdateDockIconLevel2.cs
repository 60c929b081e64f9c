using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The progress of the portal's dock icon.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalUpdateDockIconLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalUpdateDockIconData>
	{
		public SiCAPIMessageWFAPortalUpdateDockIconLevel2(SiSMessageWFAPortalUpdateDockIconData data)
			: base(data)
		{
		}
	}
}
