using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUILegendData : SiSItemInfoBase
    {
    }
}
