using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Answer to a create, update or delete of a portal client.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalControlData : SiSPortalItemInfoBase
    {
        public SiEPortalControlEvent m_ePortalControlEvent;
    }
}
