using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// A media file of the media player.
    /// </summary>
    [Serializable]
    public class SiSMediaItemInfo : SiSItemInfoBase
    {
        public string m_sMediaPath;
        public SiEMediaType m_eMediaType;
    }
}
