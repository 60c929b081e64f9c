/*
 * Separator in the system menu, known only by its string ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSystemMenuSeparatorInfo
    {
        public string m_sId;
    }
}
