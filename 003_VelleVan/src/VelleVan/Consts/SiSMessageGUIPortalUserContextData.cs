using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Requests the user context from the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalUserContextData : SiSPortalItemInfoBase
    {
        public SiEPortalUserContextDataType m_userContextDataType;
    }
}
