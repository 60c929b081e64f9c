using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUINewMillSelectionListData : SiSItemInfoBase
    {
    }
}
