using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUINotificationBubbleData : SiSItemInfoBase
    {
    }
}
