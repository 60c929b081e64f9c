/*
 * Defines one control: its type, a default flag, an id, its content text and a resource key for
 * that text.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSControlDefinition : SiSItemInfoBase
    {
        public SiEControlType m_eControlType;
        public bool? m_tsIsDefault;
        public string m_sId;
        public string m_sContentText;
        public string m_sContentTextResourceKey;
    }
}
