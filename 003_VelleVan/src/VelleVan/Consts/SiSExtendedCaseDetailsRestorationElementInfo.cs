/*
 * Describes one element of a restoration for the case details view: restoration id, tooth number,
 * layer, type, warning state with a reason key, and nullable flags for placeholder, connection,
 * multi layer, gingiva and expansion. m_aRestorationItems holds objects of this same type, so
 * elements nest to any depth.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSExtendedCaseDetailsRestorationElementInfo : SiSListItemInfoBase
    {
        public string m_sRestorationID;
        public int m_iToothNumber;
        public bool? m_tsIsWarningActive;
        public bool? m_tsIsIncomplete;
        public SiERestorationLayer m_eRestorationLayer;
        public bool? m_tsIsConnectedToPreviousItem;
        public bool? m_tsIsPlaceholder;
        public SiERestorationTypeDesignModeCombination m_eRestorationType;
        public bool? m_tsIsMultiLayer;
        public bool? m_tsHasGingiva;
        public string m_sWarningReasonKey;
        public List<SiSExtendedCaseDetailsRestorationElementInfo> m_aRestorationItems;
        public bool? m_tsIsExpandable;
        public bool? m_tsIsExpanded;
        public bool m_bIsSelectAll;
    }
}
