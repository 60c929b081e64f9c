using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Answer with the user context.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalUserContextData : SiSPortalItemInfoBase
    {
        public SiEPortalUserContextEvent m_ePortalUserContextEvent;
        public SiSPortalComUserContextData m_infoUserContext;
    }
}
