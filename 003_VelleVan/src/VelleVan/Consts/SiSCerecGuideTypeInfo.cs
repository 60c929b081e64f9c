/*
 * Wraps one SiECerecGuideType value as a list item for selection.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCerecGuideTypeInfo : SiSListItemInfoBase
    {
        public SiECerecGuideType m_eCerecGuideType;
    }
}
