using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Creates, updates or removes the chat icon.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalChatIconData : SiSPortalItemInfoBase
    {
        public uint m_uiMessageCount;
        public bool? m_tsIsSelected;
        public bool? m_tsIsEnabled;
    }
}
