/*
 * List item for one mill option: its type, top and bottom bur names with their conditions as
 * doubles, and nullable display flags that stay null when unset.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMillOptionsInfo : SiSListItemInfoBase
    {
        public EMillOptions eMillOptions;
        public SiEMillOptionsItemType eMillOptionsItemType;
        public double m_dBottomBurCondiiton;
        public double m_dTopBurCondtion;
        public bool? m_isCompactViewItem;
        public bool? m_tsShowBursAsDetails;
        public string sBottomBur;
        public string sTopBur;
    }
}
