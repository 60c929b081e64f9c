using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Answer to common context data.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalCommonContextData : SiSPortalItemInfoBase
    {
        public SiEPortalCommonContextEvent m_ePortalCommonContextEvent;
        public SiSPortalComCommonContext m_commonContext;
    }
}
