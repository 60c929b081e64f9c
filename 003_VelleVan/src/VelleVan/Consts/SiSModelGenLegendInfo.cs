/*
 * Legend data of a generated model: dentist, patient, technician and external ID, the scan date as
 * a string, and GUID strings for full and segmented upper and lower jaws.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSModelGenLegendInfo : SiSListItemInfoBase
    {
        public string m_sDentist;
        public string m_sExtId;
        public string m_sGUIDFullLowerJaw;
        public string m_sGUIDFullUpperJaw;
        public string m_sGUIDSegmentedLowerJaw;
        public string m_sGUIDSegmentedUpperJaw;
        public string m_sPatient;
        public string m_sScanDate;
        public string m_sTechnician;
    }
}
