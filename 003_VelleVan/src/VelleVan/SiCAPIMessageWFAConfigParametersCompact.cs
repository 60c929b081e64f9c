using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's compact parameters of the configuration.
	 * </summary>
	 */
	public class SiCAPIMessageWFAConfigParametersCompact : SiCAPIMessageHandlerRT<SiSConfigParametersCompactInfo>
	{
		public SiCAPIMessageWFAConfigParametersCompact(SiSConfigParametersCompactInfo data)
			: base(data)
		{
		}
	}
}
