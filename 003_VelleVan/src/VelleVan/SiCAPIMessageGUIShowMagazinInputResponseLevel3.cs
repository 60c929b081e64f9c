using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's answer with the magazine that the user entered.
	 * </summary>
	 */
	public class SiCAPIMessageGUIShowMagazinInputResponseLevel3 : SiCAPIMessageHandlerRT<SiSDMUMagazineType>
	{
		public SiCAPIMessageGUIShowMagazinInputResponseLevel3(SiSDMUMagazineType data)
			: base(data)
		{
		}
	}
}
