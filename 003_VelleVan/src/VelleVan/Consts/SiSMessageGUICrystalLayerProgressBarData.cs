using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUICrystalLayerProgressBarData : SiSItemInfoBase
    {
    }
}
