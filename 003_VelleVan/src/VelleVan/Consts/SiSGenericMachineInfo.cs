/*
 * Holds one generic machine as a list item: name and serial number, the chosen configuration mode,
 * manual option and instrument shape, custom file, export, image and save-as paths, per-axis data,
 * config file status, action, image GUID and three slider ranges. As a SiSListItemInfoBase it also
 * carries group, sort index and the base flags.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSGenericMachineInfo : SiSListItemInfoBase
    {
        public string m_sName;
        public int m_iSerialNumber;
        public SiEConfigurationModeSelection m_eConfigurationModeSelection;
        public SiEManualOptionSelection m_eManualOptionSelection;
        public SiEInstrumentShapeSelection m_eInstrumentShapeSelection;
        public string m_sCustomFilePath;
        public string m_sCustomExportFolderPath;
        public string m_sCustomImageFilePath;
        public string m_sCustomFolderSaveAs;
        /// <summary>
        /// Reference field with no initializer, so it stays null until a sender fills it.
        /// </summary>
        public List<SiSAxisGenericMachineInfo> m_AxisList;
        public SiEConfigFileStatus m_eConfigFileStatus;
        public bool m_bIsDeliveredFile;
        public bool m_bIsEditDevice;
        public SiEGenericMachineAction m_eGenericMachineAction;
        public string m_sImageGUID;
        public SiSRangeInfo m_InstrumentDiameterSlider;
        public SiSRangeInfo m_AxisASlider;
        public SiSRangeInfo m_AxisBSlider;
    }
}
