/*
 * A selectable bur set with its name, left and right bur names, and the fitness of each side.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillSelectBurSets : SiSItemInfoBase
    {
        public SiENewMillBurSet m_eBurSet;
        public string m_sBurSetName;
        public string m_sLeftBur;
        public string m_sRightBur;
        public uint m_uiFitnessLeft;
        public uint m_uiFitnessRight;
    }
}
