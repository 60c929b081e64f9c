using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * State of the button that starts the acquisition device, sent to the core.
	 * </summary>
	 */
	public class SiCAPIMessageWFAAcqStartDeviceLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAAcqStartDeviceData>
	{
		public SiCAPIMessageWFAAcqStartDeviceLevel2(ECAIButtonState buttonState, bool isEverywhereMouse)
			: base(new SiSMessageWFAAcqStartDeviceData { m_eButtonState = buttonState, m_bIsEverywhereMouse = isEverywhereMouse })
		{
		}
	}
}
