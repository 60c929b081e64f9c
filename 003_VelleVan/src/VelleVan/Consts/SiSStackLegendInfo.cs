/*
 * Data for a stack legend: many m_sLegendLabel strings next to value strings such as patient,
 * dentist, tooth number and LOT number, a stack thumbnail GUID, the stack type, an auto print
 * flag, the job groups and a nested stack order.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackLegendInfo : SiSListItemInfoBase
    {
        /// <summary>
        /// Plain bool, so auto print reads false unless the sender sets it.
        /// </summary>
        public bool m_bAutoPrint;
        public SiEStackType m_eStackType;
        public List<SiSStackJobGroupInfo> m_JobGroups;
        public string m_sFileName;
        public string m_sGUIDStackThumbnail;
        public string m_sLegendComment;
        public string m_sLegendDentist;
        public string m_sLegendHeaderTitle;
        public string m_sLegendID;
        public string m_sLegendLabelBlankId;
        public string m_sLegendLabelBlankSize;
        public string m_sLegendLabelDate;
        public string m_sLegendLabelDateMachined;
        public string m_sLegendLabelEnlargement;
        public string m_sLegendLabelItems;
        public string m_sLegendLabelJobName;
        public string m_sLegendLabelLotNumber;
        public string m_sLegendLabelManufacturer;
        public string m_sLegendLabelMaterialClass;
        public string m_sLegendLabelMaterialColor;
        public string m_sLegendLabelMaterialName;
        public string m_sLegendLabelProductionMethod;
        public string m_sLegendLabelStatus;
        public string m_sLegendPatient;
        public string m_sLegendProductionQuality;
        public string m_sLegendRestorationType;
        public string m_sLegendTechnician;
        public string m_sLegendToothNumber;
        public string m_sLOTNumber;
        public string m_sProductionMethod;
        public string m_sProductionStatus;
        /// <summary>
        /// Nested order data; null unless the sender fills it.
        /// </summary>
        public SiSStackOrderInfo m_StackOrderInfo;
    }
}
