using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIMovingLegendData : SiSItemInfoBase
    {
    }
}
