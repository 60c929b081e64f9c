/*
 * One filter option with a nullable checked state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSFilterOptionsItemInfo : SiSListItemInfoBase
    {
        public SiEFilterOption m_eFilterOption;
        public bool? m_tsChecked;
    }
}
