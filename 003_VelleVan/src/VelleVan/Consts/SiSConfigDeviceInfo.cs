/*
 * Describes one configured device for a list: serial number as uint, name, type, interface,
 * family, status with its icon and an info text.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigDeviceInfo : SiSListItemInfoBase
    {
        public uint m_uiDeviceSerialNo;
        public string m_sDeviceName;
        public SiEDeviceType m_eDeviceType;
        public string m_sInterface;
        public SiEDeviceStatusIcon m_eStatusIcon;
        public SiEDeviceStatus m_eDeviceStatus;
        public string m_sInfoText;
        public SiEDeviceFamily m_eDeviceFamily;
    }
}
