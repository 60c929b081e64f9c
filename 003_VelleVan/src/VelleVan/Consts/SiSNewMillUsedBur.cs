/*
 * A bur in use, with its ID, name, fitness and milled time.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillUsedBur : SiSItemInfoBase
    {
        public int m_iBurID;
        public string m_sBurName;
        public uint m_uiFitness;
        public uint m_uiMilledTime;
    }
}
