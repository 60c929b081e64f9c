using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Progress of the portal's dock icon.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAPortalUpdateDockIconData : SiSPortalItemInfoBase
    {
        public double m_dProgress;
        public bool? m_tsEnableProgress;
        public string m_sDescription;
    }
}
