/*
 * Plain state of a restoration layer: design mode, restoration type, the current layer as an int,
 * and material company, name and type as strings. It has no base class, so none of the nullable
 * flags apply.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSLayerInfo
    {
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public EInterfaceRestorationType m_eType;
        public int m_iCurrentLayer;
        public string m_sMaterialCompany;
        public string m_sMaterialName;
        public string m_sMaterialType;
    }
}
