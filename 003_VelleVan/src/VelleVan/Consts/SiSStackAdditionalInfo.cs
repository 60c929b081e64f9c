/*
 * Extra data of a stack on the shared list item base: case texts such as patient, dentist,
 * technician, order number, date and file name, the lists of machine types, manufacturers,
 * materials, processings and restoration types, and nullable flags for which of these selections
 * are active.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackAdditionalInfo : SiSListItemInfoBase
    {
        public bool? m_bMachineTypeSelectionActive;
        public bool? m_bMaterialSelectionSequenceActive;
        public bool? m_bRestorationTypeSelectionActive;
        /// <summary>
        /// Unlike the selection flags, input validity is a plain bool and reads false until set.
        /// </summary>
        public bool m_bUserInputValid;
        public List<SiSDeviceTypeItem> m_MachineTypeList;
        public List<SiSBlockCompanyInfo> m_ManufacturerList;
        public List<SiSMaterial> m_MaterialList;
        public List<SiSMaterialProcessing> m_MaterialProcessingList;
        public List<SiSRestorationImportTypeItem> m_RestorationTypeList;
        public string m_sDate;
        public string m_sDentist;
        public string m_sFileName;
        public string m_sGUIDPreviewImage;
        public string m_sIndex;
        public string m_sOrderNr;
        public string m_sPatient;
        public string m_sTechnician;
    }
}
