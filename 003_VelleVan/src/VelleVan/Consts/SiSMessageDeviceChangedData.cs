using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Change of a device: a Windows device change (with the wParam and lParam of its window message), or a device notification that the GUI registered or unregistered.
    /// </summary>
    [Serializable]
    public class SiSMessageDeviceChangedData : SiSItemInfoBase
    {
        public EDeviceChangeEvent m_eEvent;
        public string m_sDeviceGUID;
        public IntPtr m_hDevNotify;
        public IntPtr m_wParam;
        public IntPtr m_lParam;
    }
}
