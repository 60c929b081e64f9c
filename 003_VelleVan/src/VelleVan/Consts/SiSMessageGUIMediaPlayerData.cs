using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIMediaPlayerData : SiSItemInfoBase
    {
    }
}
