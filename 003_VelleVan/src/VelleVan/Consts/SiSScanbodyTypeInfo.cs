/*
 * List entry wrapping one scan body type value.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSScanbodyTypeInfo : SiSListItemInfoBase
    {
        public EScanbodyType m_eScanbodyType;
    }
}
