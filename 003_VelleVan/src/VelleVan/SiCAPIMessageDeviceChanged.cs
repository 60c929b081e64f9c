using System;
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Change of a device (a Windows device change, or a device that the GUI registered or unregistered), sent to the core.
	 * </summary>
	 */
	public class SiCAPIMessageDeviceChanged : SiCAPIMessageHandlerRT<SiSMessageDeviceChangedData>
	{
		public SiCAPIMessageDeviceChanged(EDeviceChangeEvent changeEvent, string deviceGUID, IntPtr hDevNotify, IntPtr wParam, IntPtr lParam)
			: base(new SiSMessageDeviceChangedData { m_eEvent = changeEvent, m_sDeviceGUID = deviceGUID, m_hDevNotify = hDevNotify, m_wParam = wParam, m_lParam = lParam })
		{
		}
	}
}
