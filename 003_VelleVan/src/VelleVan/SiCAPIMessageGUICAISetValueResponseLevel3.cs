using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The GUI's answer to a value of the acquisition window.
	 * </summary>
	 */
	public class SiCAPIMessageGUICAISetValueResponseLevel3 : SiCAPIMessageHandlerRT<SiSCAISetValueResponse>
	{
		public SiCAPIMessageGUICAISetValueResponseLevel3(SiSCAISetValueResponse data)
			: base(data)
		{
		}
	}
}
