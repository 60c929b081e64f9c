/*
 * Describes one restoration element by tooth number, jaw, design mode, restoration type, bur
 * status and current layer; unlike the selection records, it has no base class and no element ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationElement
    {
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public EInterfaceJaw m_eJaw;
        public SiEToothBurStatus m_eToothBurStatus;
        public EInterfaceRestorationType m_eType;
        public int m_iCurrentLayer;
        public uint m_uiToothNumber;
    }
}
