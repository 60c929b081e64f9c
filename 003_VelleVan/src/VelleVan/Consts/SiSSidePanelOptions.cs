/*
 * Layout options for one side panel: header and icon resource keys with their argument lists, sort
 * index, default and forced docking states and floating positions, force open and force close
 * flags, and nullable permissions for closing, compact view, docking and moving.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSSidePanelOptions
    {
        public List<SiSArgumentData> m_aHeaderArguments;
        public List<SiSArgumentData> m_aHeaderResourceKeyArguments;
        public List<SiSArgumentData> m_aIconResourceKeyArguments;
        public bool m_bForceClose;
        public bool m_bForceOpen;
        public SiESidePanelDockingState m_eDefaultDockingState;
        public SiESidePanelDockingState m_eForcedDockingState;
        /// <summary>
        /// Floating positions come as separate X and Y ints, which read zero until set.
        /// </summary>
        public int m_iDefaultFloatingPositionX;
        public int m_iDefaultFloatingPositionY;
        public int m_iForcedFloatingPositionX;
        public int m_iForcedFloatingPositionY;
        public int m_iSortIndex;
        public string m_sHeaderResourceKey;
        public string m_sIconResourceKey;
        public bool? m_tsCanBeClosed;
        public bool? m_tsCanBeCompactView;
        public bool? m_tsCanBeDocked;
        public bool? m_tsCanBeMoved;
        public bool? m_tsCanBeMovedOutsideMainWindow;
    }
}
