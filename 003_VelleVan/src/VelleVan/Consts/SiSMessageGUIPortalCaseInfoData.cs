using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Case information for the portal.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIPortalCaseInfoData : SiSPortalItemInfoBase
    {
        public SiSPortalComCaseInfo m_sOrdernumber;
    }
}
