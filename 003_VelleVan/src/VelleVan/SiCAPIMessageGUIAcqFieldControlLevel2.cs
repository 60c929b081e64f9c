using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Acquisition field that the user chose, sent to the core.
	 * </summary>
	 */
	public class SiCAPIMessageGUIAcqFieldControlLevel2 : SiCAPIMessageHandlerRT<SiSMessageGUIAcqFieldControlData>
	{
		/**
		 * <summary>
		 * Posts the message for the acquisition area.
		 * </summary>
		 */
		public void Post(ECAIAreaType areaType)
		{
			m_Data = new SiSMessageGUIAcqFieldControlData { m_eAreaType = areaType };
			Post();
		}
	}
}
