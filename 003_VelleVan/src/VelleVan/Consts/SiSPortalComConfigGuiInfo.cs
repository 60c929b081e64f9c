/*
 * Plain settings with no logic: a session type and four strings for the download folder, security
 * identity and two service URLs.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Configuration of the GUI's portal client.
    /// </summary>
    [Serializable]
    public class SiSPortalComConfigGuiInfo
    {
        public SiEPortalManagerSessionType m_ePortalManagerSessionType;
        public string m_sDownloadFolderAssembly;
        public string m_sSecurityIdentity;
        public string m_sUpdateServiceURL;
        public string m_sWebServiceURL;
    }
}
