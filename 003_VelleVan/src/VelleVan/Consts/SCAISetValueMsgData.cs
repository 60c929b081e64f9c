using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SCAISetValueMsgData : SiSItemInfoBase
    {
    }
}
