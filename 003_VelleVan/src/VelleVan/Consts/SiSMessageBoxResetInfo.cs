using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageBoxResetInfo : SiSItemInfoBase
    {
    }
}
