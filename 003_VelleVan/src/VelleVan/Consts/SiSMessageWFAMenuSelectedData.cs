using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageWFAMenuSelectedData : SiSItemInfoBase
    {
    }
}
