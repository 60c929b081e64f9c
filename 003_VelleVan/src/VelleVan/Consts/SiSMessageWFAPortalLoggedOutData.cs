using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Logout state of the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalLoggedOutData : SiSPortalItemInfoBase
    {
        public SiEPortalLogoutEvent m_ePortalLogoutEvent;
        public string m_sErrorMessage;
    }
}
