using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Help bar items for the help bar or the quick help.
    /// </summary>
    [Serializable]
    public class SiSMessageGUIHelpData : SiSItemInfoBase
    {
        public SiEHelpTarget m_eHelpTarget;
        public List<SiSHelpBarItemInfo> m_aHelpBarItemInfoList;
        public bool m_bIsVideoAutoplayActive;
    }
}
