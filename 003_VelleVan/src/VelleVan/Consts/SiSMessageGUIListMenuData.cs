using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Items of a list menu.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIListMenuData : SiSItemInfoBase
    {
        public List<SiSListMenuItem> items;
    }
}
