/*
 * Holds one COM port name as an item for a list.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSComPortDescItem : SiSItemInfoBase
    {
        public string m_sComPort;
    }
}
