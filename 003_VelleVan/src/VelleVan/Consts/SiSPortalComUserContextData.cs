/*
 * Carries one piece of portal user context: a data kind and its payload as a string.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPortalComUserContextData
    {
        public SiEPortalUserContextDataType m_eDataType;
        public string m_sDataJso;
    }
}
