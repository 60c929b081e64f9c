using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUICountdownData : SiSItemInfoBase
    {
    }
}
