using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIMenuData : SiSItemInfoBase
    {
    }
}
