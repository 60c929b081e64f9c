using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageWFASelectionListData : SiSItemInfoBase
    {
    }
}
