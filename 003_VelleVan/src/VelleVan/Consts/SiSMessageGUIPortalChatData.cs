using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Opens the chat of the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalChatData : SiSPortalItemInfoBase
    {
    }
}
