using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's action on the progress bar of the crystal layer.
	 * </summary>
	 */
	public class SiCAPIMessageWFACrystalLayerLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFACrystalLayerProgressBarData>
	{
		public SiCAPIMessageWFACrystalLayerLevel2(SiSMessageWFACrystalLayerProgressBarData data)
			: base(data)
		{
		}
	}
}
