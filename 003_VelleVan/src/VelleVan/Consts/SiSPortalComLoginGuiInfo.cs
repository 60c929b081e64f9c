using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Login data of the GUI's portal client.
    /// </summary>
    [Serializable]
    public class SiSPortalComLoginGuiInfo
    {
        public string m_sCredentialsBlob;
    }
}
