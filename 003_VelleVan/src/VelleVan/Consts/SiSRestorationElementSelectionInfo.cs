/*
 * One selectable restoration element on the shared item base: its element ID, a bridge ID, the
 * tooth number as a uint, the restoration type and the design mode.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationElementSelectionInfo : SiSItemInfoBase
    {
        public EInterfaceRestorationDesignMode eDesignMode;
        public EInterfaceRestorationType eType;
        public uint nToothNumber;
        public string sBridgeID;
        public string sRestorationElementID;
    }
}
