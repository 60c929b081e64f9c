/*
 * Camera settings with a description, an acquisition mode range and two nullable bool options.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigBlueCamInfo : SiSListItemInfoBase
    {
        public string m_sDescription;
        public SiSRangeInfo m_AcquisitionMode;
        public bool? m_deleteAutomatically;
        public bool? m_registerWithAll;
    }
}
