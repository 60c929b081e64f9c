using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Common context data (date/time, time zone) for the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalCommonContextData : SiSPortalItemInfoBase
    {
        public SiSPortalComCommonContext m_commonContext;
    }
}
