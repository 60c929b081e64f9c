using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// A menu (step menu) of the core: its key and items, and how its optional items show.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIMenuData : SiSItemInfoBase
    {
        public SiCMenuKey menuKey;
        public SiEGuiKeyFilter eMenuKeyFilter;
        public List<SiSMenuItem> items;
        public bool? isPinable;
        public bool? areOptionalsExpanded;
        public bool? canOptionalsCollapse;

        /// <summary>
        /// Index of the first item of the function; -1 when there is none.
        /// </summary>
        public int ContainsItem(SiEMenuItemFunction function)
        {
            return items == null ? -1 : items.FindIndex(item => item.eMenuItemFunction == function);
        }

        /// <summary>
        /// The first item of the function; null when there is none.
        /// </summary>
        public SiSMenuItem GetMenuItem(SiEMenuItemFunction function)
        {
            return items.Find(item => item.eMenuItemFunction == function);
        }
    }
}
