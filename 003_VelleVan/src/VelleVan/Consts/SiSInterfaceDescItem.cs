/*
 * Item naming one interface by its enum value, with the enable, select and visible flags of its
 * base.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSInterfaceDescItem : SiSItemInfoBase
    {
        public SiEInterfaces m_eInterface;
    }
}
