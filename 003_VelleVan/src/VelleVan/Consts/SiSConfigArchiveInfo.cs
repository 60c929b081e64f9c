/*
 * Holds archive settings: a path, three int rules, a bool switch for each rule and a nullable flag
 * for milled items.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSConfigArchiveInfo : SiSListItemInfoBase
    {
        public string m_sArchivePath;
        public int m_iDeleteBlankRule;
        public int m_iDeleteItemRule;
        public int m_iMoveToArchiveRule;
        public bool m_bIsDeleteBlanksActive;
        public bool m_bIsDeleteItemsActive;
        public bool m_bIsMoveToArchiveActive;
        public bool? m_tsMoveMilledToArchive;
    }
}
