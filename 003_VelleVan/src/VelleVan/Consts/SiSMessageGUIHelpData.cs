using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIHelpData : SiSItemInfoBase
    {
    }
}
