/*
 * System data of the portal configuration: CPU count and speed as ints, and machine, model,
 * vendor, operating system, feature and hardware info strings.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComSystemInfo
    {
        public int m_iCPUCount;
        public int m_iCPUSpeed;
        public string m_sFeature;
        public string m_sHWInfoIdentifyingNumber;
        public string m_sHWInfoName;
        public string m_sHWInfoVendor;
        public string m_sHWInfoVersion;
        public string m_sMachineName;
        public string m_sModelName;
        public string m_sOperatingSystem;
        public string m_sVendorName;
    }
}
