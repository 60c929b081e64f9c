/*
 * Common context data for the portal: a data type and its data as a string.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComCommonContext
    {
        public SiEPortalCommonContextDataType m_eDataType;
        public string m_sDataJso;
    }
}
