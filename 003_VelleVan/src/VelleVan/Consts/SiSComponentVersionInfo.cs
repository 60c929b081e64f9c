using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Name and version of a software component, as the about dialog lists them.
    /// </summary>
    [Serializable]
    public class SiSComponentVersionInfo
    {
        public string m_sName;
        public string m_sVersion;
    }
}
