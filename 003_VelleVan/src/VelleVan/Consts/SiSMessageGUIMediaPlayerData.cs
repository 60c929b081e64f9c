/*
 * Drives one media player: an action, a single media path with its type or a list of
 * SiSMediaItemInfo with an unsigned count and index, and nullable switches for play, pause, stop,
 * record, delete, capture and view mode, auto start and stop, additional features and GUI logic.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Media player with the id m_sID, or the only player of its target.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIMediaPlayerData : SiSItemInfoBase
    {
        public string m_sID;
        public SiEMediaPlayerTarget m_eMediaPlayerTarget;
        public SiEMediaPlayerAction m_eAction;
        public SiEMediaType m_eMediaType;
        public string m_sMediaPath;
        public List<SiSMediaItemInfo> m_MediaData;
        public uint m_uiMediaCount;
        public uint m_uiMediaIndex;
        public bool? m_tsCanPlay;
        public bool? m_tsCanPause;
        public bool? m_tsCanStop;
        public bool? m_tsCanRecord;
        public bool? m_tsCanDelete;
        public bool? m_tsIsActivateCaptureModeEnabled;
        public bool? m_tsIsActivateViewModeEnabled;
        public bool? m_tsShowAutoStartStop;
        public bool? m_tsUseAdditionalFeatures;
        public bool? m_tsUseGuiLogic;
    }
}
