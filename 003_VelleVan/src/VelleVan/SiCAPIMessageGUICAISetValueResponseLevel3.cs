using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's answer to a value of the acquisition window.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAISetValueResponseLevel3 : SiCAPIMessageHandlerRT<SCAISetValueResponse>
	{
		public SiCAPIMessageGUICAISetValueResponseLevel3(SCAISetValueResponse data)
			: base(data)
		{
		}
	}
}
