using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Answer to case information.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalCaseInfoData : SiSPortalItemInfoBase
    {
        public SiEPortalCaseInfoEvent m_ePortalCaseInfoEvent;
    }
}
