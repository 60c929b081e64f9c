using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a feature hint.
	 * </summary>
	 */
	public class SiCAPIMessageGUIFeatureHint : SiCAPIMessageHandlerRT<SiSFeatureHintInfo>
	{
	}
}
