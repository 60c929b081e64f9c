/*
 * A serializable item names a machine axis and gives its number.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSAxisGenericMachineInfo : SiSItemInfoBase
    {
        public string m_sAxisName;
        public int m_nAxisNumber;
    }
}
