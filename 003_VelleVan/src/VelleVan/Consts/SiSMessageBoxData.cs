using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageBoxData : SiSItemInfoBase
    {
    }
}
