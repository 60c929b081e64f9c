using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Login state of the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalLoggedInData : SiSPortalItemInfoBase
    {
        public SiEPortalLoginEvent m_ePortalLoginEvent;
        public string m_sErrorMessage;
        public string m_sCredentialsBlob;
    }
}
