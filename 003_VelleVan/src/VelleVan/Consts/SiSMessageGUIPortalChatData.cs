using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalChatData : SiSPortalItemInfoBase
    {
    }
}
