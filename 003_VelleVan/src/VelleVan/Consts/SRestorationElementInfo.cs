using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// One element (tooth) of a restoration to create.
    /// </summary>
    [Serializable]
    public class SRestorationElementInfo : SiSItemInfoBase
    {
        public EInterfaceRestorationType eType;
        public EInterfaceRestorationDesignMode eDesignMode;
        public int iToothNumber;
    }
}
