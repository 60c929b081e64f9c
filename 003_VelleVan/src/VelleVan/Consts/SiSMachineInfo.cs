/*
 * One machine in a list: its numeric id, header and description, and nullable flags for editable
 * and under-renaming state.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSMachineInfo : SiSListItemInfoBase
    {
        public bool? m_bIsEditable;
        public bool? m_bIsUnderRenaming;
        public int m_MachineID;
        public string m_sDescription;
        public string m_sHeader;
    }
}
