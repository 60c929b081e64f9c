using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMessageGUIListMenuData : SiSItemInfoBase
    {
    }
}
