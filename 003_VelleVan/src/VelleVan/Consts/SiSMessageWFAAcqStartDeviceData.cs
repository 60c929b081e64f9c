using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// State of the button that starts the acquisition device; m_bIsEverywhereMouse when it comes from the everywhere mouse.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAAcqStartDeviceData : SiSItemInfoBase
    {
        public ECAIButtonState m_eButtonState;
        public bool m_bIsEverywhereMouse;
    }
}
