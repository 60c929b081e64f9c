using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with the progress bar of the crystal layer.
	 * </summary>
	 */
	public class SiCAPIMessageGUICrystalLayerLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUICrystalLayerProgressBarData>
	{
	}
}
