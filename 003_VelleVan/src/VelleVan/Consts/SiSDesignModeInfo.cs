/*
 * Wraps one restoration design mode value as a list item.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDesignModeInfo : SiSListItemInfoBase
    {
        public EInterfaceRestorationDesignMode eDesignMode;
    }
}
