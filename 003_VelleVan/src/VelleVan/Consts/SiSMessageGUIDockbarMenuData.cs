using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIDockbarMenuData : SiSItemInfoBase
    {
    }
}
