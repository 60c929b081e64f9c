using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Menu item that the user selected.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAMenuSelectedData : SiSItemInfoBase
    {
        public SiCMenuKey menuKey;
        public SiEMenuItemFunction eMenuItemFunction;
        public SiEMenuItemCommand eMenuItemCommand;
    }
}
