using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Options of the scan live view. A null flag is not sent.
    /// </summary>
    [Serializable]
    public class SMessageScanLiveViewData : SiSItemInfoBase
    {
        public bool? m_tsHDRVisible;
        public bool? m_tsHDRActive;
        public bool? m_tsMultiDieActive;
        public bool? m_tsSingleDieActive;
        public SiEScannerStatus m_eScannerStatus;
    }
}
