/*
 * One service entry: which service, its type, a nullable toggle state and two description texts.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigDeviceServiceItemInfo : SiSItemInfoBase
    {
        public SiEConfigService m_eService;
        public SiEServiceType m_eServiceType;
        public bool? m_tsToggle;
        public string m_sDescription;
        public string m_sDescriptionSpindle;
    }
}
