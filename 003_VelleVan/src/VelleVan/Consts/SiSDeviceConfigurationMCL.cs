/*
 * Configuration of one device of type m_eMCLType: description, serial number, status and info
 * text, nullable hardware flags, and the COM port and baud rate lists to pick from.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDeviceConfigurationMCL : SiSListItemInfoBase
    {
        public string m_sDescription;
        public List<SiSComPortDescItem> m_ComPortsList;
        public List<SiSBaudRateDescItem> m_BaudRatesList;
        public bool? m_isGearhead;
        public bool? m_isLargeWatertank;
        public bool? m_isScanner;
        public SiEDeviceType m_eMCLType;
        public string m_sSerialNumber;
        public SiEDeviceStatusIcon m_eStatusIcon;
        public SiEDeviceStatus m_eDeviceStatus;
        public string m_sInfoText;
    }
}
