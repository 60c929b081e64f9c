using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Area of the 3D scene that an element of the GUI covers.
	 * </summary>
	 */
	public class SiCAPIMessageCADSetRenderAreaLevel3 : SiCAPIMessageHandlerRT<SiSGUIElementRenderAreaData>
	{
		public SiCAPIMessageCADSetRenderAreaLevel3(SiSGUIElementRenderAreaData data)
			: base(data)
		{
		}
	}
}
