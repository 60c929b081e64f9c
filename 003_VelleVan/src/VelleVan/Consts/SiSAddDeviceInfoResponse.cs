/*
 * A serializable answer carries the chosen interface, network host and port, and serial port and
 * baud rate.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAddDeviceInfoResponse
    {
        public string m_sNetworkHost;
        public uint m_uiNetworkPort;
        public string m_sSerialPort;
        public uint m_uiSerialBaudrate;
        public SiEInterfaces m_eInterface;
    }
}
