using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A blank of the CAM blank database, as the GUI inserts, updates or scans it.
    /// </summary>
    [Serializable]
    public class SiSCAMBlankInfo : SiSItemInfoBase
    {
        public SiEBlankAction m_eBlankAction;
        public bool m_bStartScanQRCode;
        public string m_sBlankGUID;
        public uint m_uiBlankID;
        public string m_sDisplayName;
        public string m_sLOTNumber;
        public string m_sBlankColor;
        public uint m_uiBlankColorID;
        public int m_iDeviceGroupTypeEnum;
        public float m_fBlowFactorX;
        public float m_fBlowFactorY;
        public float m_fBlowFactorZ;
        public string m_sBlowFactorBarcode;
    }
}
