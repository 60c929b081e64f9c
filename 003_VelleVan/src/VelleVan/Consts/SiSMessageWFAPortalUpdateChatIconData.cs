using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Number of chat messages of the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalUpdateChatIconData : SiSPortalItemInfoBase
    {
        public uint m_uiMessageCount;
    }
}
