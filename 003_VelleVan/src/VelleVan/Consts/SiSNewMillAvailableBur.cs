/*
 * Element of the aBurList in SiSNewMillBurs: one bur with ID, name, condition, material group,
 * fitness, milled time and flags; isCompatible stays null unless set.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillAvailableBur : SiSItemInfoBase
    {
        public bool? isCompatible;
        public SiEBurCondition m_eBurCondition;
        public SiEMaterialClassMPGroupColor m_eMaterial;
        public int m_iBurID;
        public string m_sBurName;
        public string m_sGumID;
        public string m_sImageID;
        public uint m_uiFitness;
        public uint m_uiFlags;
        public uint m_uiMilledTime;
    }
}
