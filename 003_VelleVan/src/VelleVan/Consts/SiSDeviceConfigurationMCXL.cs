/*
 * Configuration of one device: serial number, description, status, family and type, spindle run
 * time and type, IP settings, extraction unit, hardware options, a firmware download flag and an
 * action. The hardware options are SiSItemInfoBase objects rather than bools, so each one carries
 * whatever that base type holds as its state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDeviceConfigurationMCXL : SiSListItemInfoBase
    {
        public string m_sSerialNumber;
        public string m_sDescription;
        public bool m_isDescriptionEnabled;
        public SiEDeviceStatusIcon m_eStatusIcon;
        public SiEDeviceStatus m_eDeviceStatus;
        public string m_sInfoText;
        public SiEDeviceFamily m_eDeviceFamily;
        public bool m_isSpindleRunTimeVisible;
        public uint m_uiSpindleRunTime;
        public SiEMillSpindleType m_eSpindleType;
        public bool? m_isIpSettingsAutomatically;
        /// <summary>
        /// Address, mask and gateway are plain strings; this type does not check their format.
        /// </summary>
        public string m_sIpAdress;
        public string m_sSubnetMask;
        public string m_sDefaultGateway;
        public uint m_uiPort;
        public bool m_isIPStackEnabled;
        public bool m_isExtractionUnitOptionsVisible;
        public SiEExtractionUnits m_eExtractionUnit;
        public SiSItemInfoBase m_isManualBlockFixation;
        public SiSItemInfoBase m_isTwoBursets;
        public SiSItemInfoBase m_isBurSet1Enabled;
        public SiSItemInfoBase m_isBurSet2Enabled;
        public SiSItemInfoBase m_isScanner;
        public SiSItemInfoBase m_isBarCodeReader;
        public SiSItemInfoBase m_isLargeWaterTank;
        public SiSItemInfoBase m_isCleaningProcessDry;
        public SiSItemInfoBase m_isCleaningProcessWet;
        public SiSItemInfoBase m_isExtractionUnitConnected;
        public SiSItemInfoBase m_isSpindleTouch;
        public bool? m_isFirmwareDownload;
        public SiEMCXLAction m_eMCXLAction;
        public SiEDeviceType m_eMCXLType;
    }
}
