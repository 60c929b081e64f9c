/*
 * Company, material and material type of a portal restoration.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComMaterialInfo
    {
        public string m_sCompany;
        public string m_sMaterial;
        public string m_sMaterialType;
    }
}
