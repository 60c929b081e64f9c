/*
 * A serializable item describes a button: its type, dock, description and a default flag that may
 * stay null.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSButtonInfo : SiSItemInfoBase
    {
        public SiEButtonType m_eButtonType;
        public bool? m_tsIsDefault;
        public SiEDock m_eDock;
        public string m_sDescription;
    }
}
