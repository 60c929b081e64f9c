using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Request (m_eActionRequest) or information (m_eActionInformation) of the media player m_sID; the other one is Ignore.
    /// </summary>
    [Serializable]
    public class SiSMessageWFAMediaPlayerData : SiSItemInfoBase
    {
        public string m_sID;
        public SiEMediaPlayerTarget m_eMediaPlayerTarget;
        public SiEMediaType m_eMediaType;
        public SiEMediaPlayerAction m_eActionRequest;
        public SiEMediaPlayerAction m_eActionInformation;
    }
}
