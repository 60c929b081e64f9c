/*
 * Serializable list item for a volume: an import action, a numeric ID, and text fields, dates and
 * sizes included, stored as unparsed strings.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSVolumeInfo : SiSListItemInfoBase
    {
        public SiEVolumeImportAction m_eVolumeImportAction;
        public string m_sBirthdate;
        public string m_sDataSetPath;
        public string m_sDescription;
        public string m_sPatientName;
        public string m_sPixelSize;
        public string m_sProducer;
        public string m_sResolution;
        public string m_sScanDate;
        public uint m_uiID;
    }
}
