using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's answer to a configuration.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalConfigurationLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalConfigurationData>
	{
		public SiCAPIMessageWFAPortalConfigurationLevel2(SiSMessageWFAPortalConfigurationData data)
			: base(data)
		{
		}
	}
}
