/*
 * Device settings with a description, the chosen COM port and baud rate, the lists they are chosen
 * from and an acquisition mode range.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigInEosBlueInfo : SiSListItemInfoBase
    {
        public string m_sDescription;
        public string m_sCOMPort;
        public uint m_uBaudrate;
        public List<string> m_aCOMPortList;
        public List<uint> m_aBaudrateList;
        public SiSRangeInfo m_AcquisitionMode;
    }
}
