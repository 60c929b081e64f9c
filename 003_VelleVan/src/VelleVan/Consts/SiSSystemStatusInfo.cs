/*
 * Battery status with a capacity as an unsigned int.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSystemStatusInfo
    {
        public SiEBatteryStatus m_eBatteryStatus;
        public uint m_uiBatteryCapacity;
    }
}
