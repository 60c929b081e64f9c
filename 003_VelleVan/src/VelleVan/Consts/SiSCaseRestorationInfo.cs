using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSCaseRestorationInfo : SiSItemInfoBase
    {
        public string m_sMaterialName;
        public string m_sDeviceName;
    }
}
