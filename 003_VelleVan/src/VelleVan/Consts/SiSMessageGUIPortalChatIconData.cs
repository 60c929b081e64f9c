using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Creates, updates or removes the chat icon.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalChatIconData : SiSPortalItemInfoBase
    {
    }
}
