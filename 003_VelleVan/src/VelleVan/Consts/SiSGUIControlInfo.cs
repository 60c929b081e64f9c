/*
 * Describes one GUI control: int id, type, header, description, tooltip path and switch, mandatory
 * flag, indent and separator flags, group stack direction, and its options with the selected
 * option id and a flag to reset the option list.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSGUIControlInfo : SiSListItemInfoBase
    {
        public int m_iControlID;
        public List<SiSGUIControlOptionInfo> m_aControlOptionsList;
        public bool m_bResetOptionsList;
        public int m_iSelectedControlOptionID;
        public bool m_bIsMandatory;
        public bool? m_tsIsIndented;
        public string m_sHeader;
        public string m_sDescription;
        public SiEGUIControlType m_eControlType;
        public bool? m_tsIsSeparatorHidden;
        public string m_sToolTipPath;
        public bool m_bIsToolTipEnabled;
        public SiEGUIControlGroupStackDirection m_eGroupStackDirection;
    }
}
