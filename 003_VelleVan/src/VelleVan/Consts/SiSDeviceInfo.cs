/*
 * Describes one device for selection: serial number, name, interface, IP string, type, status and
 * icon, info text, axis and extra angle counts as uint, and a tooltip for the disabled state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDeviceInfo : SiSListItemInfoBase
    {
        public uint uiSerialNumber;
        public string sName;
        public string sInterface;
        public string sDeviceIP;
        public SiEDeviceType eDeviceType;
        public SiEDeviceStatusIcon eStatusIcon;
        public SiEDeviceStatus eStatus;
        public string sInfoText;
        public uint uiAxes;
        public uint uiAdditionalAngles;
        public SiEDisabledDeviceToolTip m_eDisabledToolTip;
    }
}
