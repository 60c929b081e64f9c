/*
 * List entry for one tooth: number, state, and nullable flags for biogeneric reference and
 * contralateral copy.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSToothInfo : SiSListItemInfoBase
    {
        public bool? m_canBiogenRef;
        public bool? m_canContralateralCopy;
        public SiEToothState m_eToothState;
        public uint m_uiToothNo;
    }
}
