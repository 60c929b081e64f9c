/*
 * List item naming one parameter group.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSParameterGroupItemInfo : SiSListItemInfoBase
    {
        public SiEParameterGroup m_eParameterGroupType;
    }
}
