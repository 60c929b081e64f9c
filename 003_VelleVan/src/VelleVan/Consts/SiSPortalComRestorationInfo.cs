/*
 * One restoration of a portal order: a new object starts with material and final and stump shades
 * created, but the element list is null and must be assigned before adding.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComRestorationInfo
    {
        public List<SiSPortalComRestorationElement> m_lstElements;
        public SiSPortalComMaterialInfo m_material = new SiSPortalComMaterialInfo();
        public SiSPortalComShadeInfo m_shadeFinal = new SiSPortalComShadeInfo();
        public SiSPortalComShadeInfo m_shadeStump = new SiSPortalComShadeInfo();
        public string m_sMetaInfo;
    }
}
