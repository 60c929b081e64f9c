/*
 * Device settings: a nullable reconstruction flag and an acquisition mode range.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigInEos2Info : SiSListItemInfoBase
    {
        public bool? m_completeReconstruction;
        public SiSRangeInfo m_AcquisitionMode;
    }
}
