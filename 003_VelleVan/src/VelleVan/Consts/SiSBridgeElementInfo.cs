/*
 * A serializable list item describes a bridge element: restoration type, design mode, tooth number
 * and restoration element ID.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSBridgeElementInfo : SiSListItemInfoBase
    {
        public EInterfaceRestorationType m_eRestorationType;
        public EDesignMode m_eDesignMode;
        public int m_nToothNumber;
        public string m_sRestorationElementID;
    }
}
