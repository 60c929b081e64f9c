using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's action on a feature hint.
	 * </summary>
	 */
	public class SiCAPIMessageWFAFeatureHint : SiCAPIMessageHandlerRT<SiSFeatureHintInfo>
	{
		public SiCAPIMessageWFAFeatureHint(SiSFeatureHintInfo data)
			: base(data)
		{
		}
	}
}
