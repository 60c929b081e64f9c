/*
 * A preset entry with an int ID, a header, and nullable default, editable, factory, renaming and
 * new-enabled flags.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSParameterPresetsInfo : SiSListItemInfoBase
    {
        public bool? m_bIsDefault;
        public bool? m_bIsEditable;
        public bool? m_bIsFactory;
        public bool? m_bIsUnderRenaming;
        public bool? m_bNewEnabled;
        public int m_PresetID;
        public string m_sHeader;
    }
}
