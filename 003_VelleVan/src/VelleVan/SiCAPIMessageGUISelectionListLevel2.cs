using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core with a selection list; the GUI also passes one on through the message layer.
	 * </summary>
	 */
	public class SiCAPIMessageGUISelectionListLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUISelectionListData>
	{
		public SiCAPIMessageGUISelectionListLevel2()
		{
		}

		public SiCAPIMessageGUISelectionListLevel2(SiSMessageGUISelectionListData data)
			: base(data)
		{
		}
	}
}
