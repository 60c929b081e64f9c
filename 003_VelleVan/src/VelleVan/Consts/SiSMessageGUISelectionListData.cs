using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUISelectionListData : SiSItemInfoBase
    {
    }
}
