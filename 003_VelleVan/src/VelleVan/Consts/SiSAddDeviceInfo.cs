/*
 * A serializable list item offers interface, COM port and baud rate lists plus a network host and
 * port, each with a validity flag. The lists stay null unless filled.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAddDeviceInfo : SiSListItemInfoBase
    {
        public List<SiSInterfaceDescItem> m_InterfacesList;
        public List<SiSComPortDescItem> m_ComPortsList;
        public List<SiSBaudRateDescItem> m_BaudRatesList;
        public string m_sNetworkHost;
        public uint m_uiNetworkPort;
        public bool m_bNetworkHostValid;
        public bool m_bNetworkPortValid;
    }
}
