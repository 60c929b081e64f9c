/*
 * Wraps one SiEConfig value as a list item.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigInfo : SiSListItemInfoBase
    {
        public SiEConfig m_eConfig;
    }
}
