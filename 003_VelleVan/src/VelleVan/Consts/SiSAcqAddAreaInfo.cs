/*
 * A serializable list item holds an area type and a has-content flag that may stay null.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAcqAddAreaInfo : SiSListItemInfoBase
    {
        public ECAIAreaType m_eAreaType;
        public bool? m_hasContent;
    }
}
