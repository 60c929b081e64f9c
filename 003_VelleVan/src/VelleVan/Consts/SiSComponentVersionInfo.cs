using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A software component as the about dialog lists it: name, version and its details.
    /// </summary>
    [Serializable]
    public class SiSComponentVersionInfo
    {
        public string m_sName;
        public string m_sVersion;
        public string m_sDate;
        public string m_sDescription;
        public string m_sCopyright;
        public string m_sLanguage;
        public string m_sIcon;
        public string m_sExtendedDetails;
        public string m_sPatents;
    }
}
