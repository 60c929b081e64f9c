/*
 * A serializable item holds one baud rate as an unsigned number.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSBaudRateDescItem : SiSItemInfoBase
    {
        public uint m_uiBaudRate;
    }
}
