using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIControlData : SiSItemInfoBase
    {
    }
}
