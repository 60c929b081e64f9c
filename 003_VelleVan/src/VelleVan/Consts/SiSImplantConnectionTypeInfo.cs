/*
 * A list item that carries a single implant connection type, plus the grouping and sort index of
 * its base.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSImplantConnectionTypeInfo : SiSListItemInfoBase
    {
        public EImplantConnection m_eImplantConnectionType;
    }
}
