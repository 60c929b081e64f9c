/*
 * One material class as a list item: the class enum, a numeric id and a material name.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMaterialClassInfo : SiSListItemInfoBase
    {
        public SiEMaterialClass m_eMaterialClass;
        public int m_nID;
        public string m_sMaterialName;
    }
}
