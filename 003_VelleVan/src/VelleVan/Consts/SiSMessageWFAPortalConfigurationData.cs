using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Answer to a configuration.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalConfigurationData : SiSPortalItemInfoBase
    {
        public SiEPortalConfigurationEvent m_ePortalConfigurationEvent;
    }
}
