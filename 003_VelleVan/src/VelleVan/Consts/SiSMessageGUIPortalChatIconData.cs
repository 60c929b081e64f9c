using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIPortalChatIconData : SiSPortalItemInfoBase
    {
    }
}
