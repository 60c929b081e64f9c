using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Countdown shown in the control with the id m_sID, or in the only control of its target.
    /// </summary>
    [Serializable]
    public class SiSMessageGUICountdownData : SiSItemInfoBase
    {
        public SiECountdownAction m_eAction;
        public SiECountdownTarget m_eCountdownTarget;
        public int m_iCountdownTime;
        public string m_sID;
    }
}
